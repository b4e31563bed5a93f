using System;
using System.Collections.Generic;
using System.Linq;
using Solroto.Container.Commons.Models;
using Solroto.Controls;
using Solroto.Resources.Views.Icons.Container;

namespace Solroto.Helper
{
    /// <summary>
    /// The safe icons and their names as ContainerMeta.Icon stores them.
    /// </summary>
    public static class SafeControlHelper
    {
        private static readonly Type[] SafeTypes = { typeof(StandardSafe), typeof(RoundSafe), typeof(WideSafe) };

        /// <summary>
        /// One instance of each icon, for the chooser; the first is the default.
        /// </summary>
        public static List<SafeControl> SafeControls { get; } = SafeTypes.Select(t => (SafeControl)Activator.CreateInstance(t)).ToList();

        /// <summary>
        /// A new instance of the icon the meta names, else of the default icon.
        /// </summary>
        public static SafeControl GetNewSafeInstanceByName(ContainerMeta containerMeta = null) =>
            (SafeControl)Activator.CreateInstance(SafeTypes.FirstOrDefault(t => t.Name == containerMeta?.Icon) ?? SafeTypes[0]);

        /// <summary>
        /// The instance out of <see cref="SafeControls" /> that the meta names, else the default.
        /// </summary>
        public static SafeControl GetSelectedSafeInstanceByName(ContainerMeta containerMeta) =>
            SafeControls.FirstOrDefault(s => GetSafeNameByType(s) == containerMeta?.Icon) ?? SafeControls[0];

        public static string GetSafeNameByType(SafeControl safeControl) => safeControl?.GetType().Name;
    }
}
