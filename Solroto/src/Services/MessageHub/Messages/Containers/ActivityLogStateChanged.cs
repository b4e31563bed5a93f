namespace Solroto.Services.MessageHub.Messages.Containers
{
    /// <summary>
    /// Message telling whether the activity log is now enabled.
    /// </summary>
    public class ActivityLogStateChanged
    {
        public bool Enabled { get; }

        public ActivityLogStateChanged(bool enabled)
        {
            Enabled = enabled;
        }
    }
}
