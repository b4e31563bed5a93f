namespace Solroto.Services.MessageHub.Messages.Flow
{
    /// <summary>
    /// Message asking for the program to shut down, with the reason as a number and as text (see
    /// FlowReasonHelper).
    /// </summary>
    public class CloseApplication
    {
        public int NumericReason { get; set; }

        public string Reason { get; set; }
    }
}
