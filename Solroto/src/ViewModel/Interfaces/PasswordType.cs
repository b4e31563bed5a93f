namespace Solroto.ViewModel.Interfaces
{
    /// <summary>
    /// Password type enum
    /// </summary>
    public enum PasswordType
    {
        /// <summary>
        /// Old password
        /// </summary>
        OldPassword,

        /// <summary>
        /// New password
        /// </summary>
        NewPassword,

        /// <summary>
        /// Re-typed password
        /// </summary>
        ReTypedPassword
    }
}
