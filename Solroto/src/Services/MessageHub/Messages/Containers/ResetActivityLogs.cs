/*
 * Carries no data; publishing a message of this type is itself the signal.
 */
namespace Solroto.Services.MessageHub.Messages.Containers
{
    public class ResetActivityLogs
    {
        public ResetActivityLogs()
        {

        }
    }
}
