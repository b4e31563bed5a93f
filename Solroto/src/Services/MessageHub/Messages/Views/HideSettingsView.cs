namespace Solroto.Services.MessageHub.Messages.Views
{
    /// <summary>
    /// Payload-less message asking for the settings panel to be hidden.
    /// </summary>
    public class HideSettingsView
    {
    }
}
