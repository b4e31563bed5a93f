namespace Solroto.Helper
{
	/// <summary>
	/// Represents the reasons for closing the application.
	/// </summary>
	public static class FlowReasonHelper
	{
		/// <summary>
		/// User requested to close the application.
		/// </summary>
		public const string FLOW_CLOSE_APPLICATION_USER_TEXT = "User requested to close the application.";

		/// <summary>
		/// User requested to close the application.
		/// </summary>
		public const int FLOW_CLOSE_APPLICATION_USER = 1;

		/// <summary>
		/// The pre-installed VeraCrypt version is not compatible.
		/// </summary>
		public const string FLOW_CLOSE_APPLICATION_WRONG_VERACRYPT_VERSION_TEXT = "The pre-installed VeraCrypt version is not compatible.";

		/// <summary>
		/// The pre-installed VeraCrypt version is not compatible.
		/// </summary>
		public const int FLOW_CLOSE_APPLICATION_WRONG_VERACRYPT_VERSION = 2;
	}
}
