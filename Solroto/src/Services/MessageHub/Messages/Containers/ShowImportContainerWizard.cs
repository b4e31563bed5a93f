namespace Solroto.Services.MessageHub.Messages.Containers
{
    /// <summary>
    /// Payload-less message that only signals that the import wizard should open.
    /// </summary>
    public class ShowImportContainerWizard
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ShowImportContainerWizard"/> class.
        /// </summary>
        public ShowImportContainerWizard()
        {

        }
    }
}
