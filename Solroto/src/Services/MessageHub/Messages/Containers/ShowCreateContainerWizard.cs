namespace Solroto.Services.MessageHub.Messages.Containers
{
    /// <summary>
    /// Message asking for the create-container wizard to open at the given page.
    /// </summary>
    public class ShowCreateContainerWizard
    {
        /// <summary>
        /// Gets or sets the show create container wizard page.
        /// </summary>
        /// <value>
        /// The show create container wizard page.
        /// </value>
        public ShowCreateContainerWizardPages ShowCreateContainerWizardPage { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ShowCreateContainerWizard"/> class.
        /// </summary>
        /// <param name="showCreateContainerWizardPage">The show create container wizard page.</param>
        public ShowCreateContainerWizard(ShowCreateContainerWizardPages showCreateContainerWizardPage)
        {
            // The setter is public, so a handler can change the page before other subscribers see
            // the message.
            ShowCreateContainerWizardPage = showCreateContainerWizardPage;
        }
    }
}
