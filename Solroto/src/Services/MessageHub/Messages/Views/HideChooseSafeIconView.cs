namespace Solroto.Services.MessageHub.Messages.Views
{
    /// <summary>
    /// Message asking for the icon chooser opened by Origin to be hidden.
    /// </summary>
    public class HideChooseSafeIconView
    {
        public string Origin { get; }

        public HideChooseSafeIconView(string origin)
        {
            Origin = origin;
        }
    }
}
