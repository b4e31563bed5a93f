using System;

namespace Solroto.Services.MessageHub.Messages.Containers
{
    /// <summary>
    /// Enum indicating which previously opened View of the ContainerWizard
    /// should be loaded when showing the ContainerWizardPage
    /// </summary>
    public enum ShowCreateContainerWizardPages
    {
        /// <summary>
        /// The Name/Destination page
        /// </summary>
        CreateContainerNameLocationPageView,


        /// <summary>
        /// The Password page
        /// </summary>
        CreateContainerPasswordPageView,


        /// <summary>
        /// The Size page
        /// </summary>
        CreateContainerSizePageView,


        /// <summary>
        /// The Summary page
        /// </summary>
        CreateContainerSummaryPageView
    }
}
