namespace Solroto.Services.MessageHub.Messages.Views
{
    /// <summary>
    /// Payload-less message asking for the change-password view to be hidden.
    /// </summary>
    public class HidePasswordChangeView
    {
    }
}
