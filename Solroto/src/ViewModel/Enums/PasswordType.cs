using System;

namespace Solroto.ViewModel.Enums
{
    /// <summary>
    /// Enum to determine which PasswordType button was pressed
    /// </summary>
    public enum PasswordType
    {
        /// <summary>
        /// The Old Password
        /// </summary>
        OldPassword,


        /// <summary>
        /// The New Password
        /// </summary>
        NewPassword,


        /// <summary>
        /// The Re-typed Password
        /// </summary>
        ReTypedPassword
    }
}
