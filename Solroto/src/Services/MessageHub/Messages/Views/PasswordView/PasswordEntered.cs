using Solroto.Services.Encryption.Models;

namespace Solroto.Services.MessageHub.Messages.Views.PasswordView
{
    /// <summary>
    /// Published when the mount dialog ends: with the password data after a mount, without it when
    /// the user cancelled.
    /// </summary>
    public class PasswordEntered
    {
        public PasswordData PasswordData { get; set; }
    }
}
