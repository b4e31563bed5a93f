/*
 * Carries the result of a password check as a message: a success flag, an integer fault reason and
 * the checked password data.
 */
using System;

using Solroto.Services.Encryption.Models;

namespace Solroto.Services.MessageHub.Messages.Views.PasswordView
{
    public class PasswordChecked
    {
        public Boolean Successfull { get; set; }
        public Int32 ReasonOnFault { get; set; }
        public PasswordData PasswordData { get; set; }

        /// <summary>
        /// Leaves Successfull false, ReasonOnFault zero and PasswordData null until they are set.
        /// </summary>
        public PasswordChecked()
        {
        }

        public PasswordChecked(PasswordData passwordData, Boolean successfull, Int32 reasonOnFault)
        {
            PasswordData = passwordData;
            Successfull = successfull;
            ReasonOnFault = reasonOnFault;
        }
    }
}
