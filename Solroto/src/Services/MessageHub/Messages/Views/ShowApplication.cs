namespace Solroto.Services.MessageHub.Messages.Views
{
    /// <summary>
    /// Payload-less message asking for the main window to be shown and activated.
    /// </summary>
    public class ShowApplication
    {
    }
}
