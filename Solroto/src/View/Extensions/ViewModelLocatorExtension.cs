/*
 * A XAML markup extension that supplies a view model instance. The type comes from the Type
 * argument, or else is derived from the target view's type name. Instances are created by a
 * resolver delegate that InitResolver installs. Until then, any lookup that reaches the resolver
 * throws.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Markup;

namespace Solroto.View.Extensions
{
    [MarkupExtensionReturnType(typeof(object))]
    public class ViewModelLocatorExtension : MarkupExtension
    {
        /// <summary>
        /// The placeholder throws, so InitResolver must run before any view using this extension is
        /// loaded.
        /// </summary>
        private static Func<Type, object> _getInstance = t => { throw new InvalidOperationException("IoC not initialized!"); };

        public ViewModelLocatorExtension() { }

        public ViewModelLocatorExtension(Type type)
        {
            Type = type;
        }

        [ConstructorArgument("type")]
        public Type Type { get; set; }

        /// <returns>
        /// Value provided by this extension.
        /// </returns>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            // An explicit Type takes precedence; the name-based lookup from the target view is
            // used only when Type is null.
            var type = Type ?? ResolveViewModelTypeFromView(serviceProvider);

            // Null comes back when there is no IProvideValueTarget service, or when no type
            // matches the derived name.
            if (type == null)
                return null;
            else
                return _getInstance(type);
        }

        internal static void InitResolver(Func<Type, object> resolver)
        {
            ViewModelLocatorExtension._getInstance = resolver;
        }

        private static Type ResolveViewModelTypeFromView(IServiceProvider serviceProvider)
        {
            var targets = serviceProvider.GetService(typeof(IProvideValueTarget)) as IProvideValueTarget;

            if (targets != null)
            {
                // A target such as a Setter inside a style is not a FrameworkElement, so it throws
                // here instead of returning null.
                var view = targets.TargetObject as FrameworkElement ?? throw new InvalidOperationException("Target must inherit from FrameworkElement");
                return GetViewModelType(view);
            }

            return null;
        }

        /// <summary>
        /// The replaced name is not assembly-qualified, so Type.GetType searches only the calling
        /// assembly and the core library.
        /// </summary>
        private static Type GetViewModelType(FrameworkElement view)
        {
            // Every "View" is replaced, e.g. Solroto.View.Views.Container.ImportContainerView
            // becomes Solroto.ViewModel.ViewModels.Container.ImportContainerViewModel; null when
            // no such type is found.
            return Type.GetType(view.GetType().FullName.Replace("View", "ViewModel"));
        }
    }
}
