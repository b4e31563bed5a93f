namespace Solroto.Model.Enums
{
	/// <summary>
	/// Represents the options for a container event.
	/// </summary>
	public enum ContainerEventOption
	{
		/// <summary>
		/// MountError is negative; Default, zero, is what an unset value holds.
		/// </summary>
		MountError = -1,
		Default = 0,
		MountManually = 1,
		MountSuccessfully = 2,
		UnmountByInactivity = 3,
		UnmountManually = 4
	}
}
