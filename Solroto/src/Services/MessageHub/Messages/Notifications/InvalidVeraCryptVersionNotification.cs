namespace Solroto.Services.MessageHub.Messages.Notifications
{
    /// <summary>
    /// Message telling that the installed VeraCrypt is not the version the program needs.
    /// </summary>
    public class InvalidVeraCryptVersionNotification
    {
        public string NeededVersionPlaintext { get; set; }

        public int InstalledVersion { get; set; }
    }
}
