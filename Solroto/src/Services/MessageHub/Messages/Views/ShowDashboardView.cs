namespace Solroto.Services.MessageHub.Messages.Views
{
    /// <summary>
    /// Payload-less message asking for the dashboard to be shown.
    /// </summary>
    public class ShowDashboardView
    {
    }
}
