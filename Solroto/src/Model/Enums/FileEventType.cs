namespace Solroto.Model.Enums
{
	/// <summary>
	/// Represents the types of file events.
	/// </summary>
	public enum FileEventType
	{
		/// <summary>
		/// Created is zero, so an unset FileEventType reads as Created.
		/// </summary>
		Created = 0,
		Deleted = 1,
		Changed = 2,
		Renamed = 3
	}
}
