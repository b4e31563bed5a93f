namespace Solroto.Services.MessageHub.Messages.Views.WizardViews
{
    /// <summary>
    /// Payload-less message asking the create wizard and its pages to start empty.
    /// </summary>
    public class ClearCreateContainerWizardViews
    {
    }
}
