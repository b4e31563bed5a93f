using System.Collections.Generic;

namespace Solroto.Controls.Wizard.Models
{
    /// <summary>
    /// What the pages of one wizard run hand on to each other, by name.
    /// </summary>
    public class TransitionContext
    {
        public Dictionary<string, object> SharedContext { get; } = new();
    }
}
