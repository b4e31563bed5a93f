namespace Solroto.Model.Enums
{
	/// <summary>
	/// Represents the types of a container event.
	/// </summary>
	public enum ContainerEventType
	{
		/// <summary>
		/// General is zero, so an unset ContainerEventType reads as General.
		/// </summary>
		General = 0,
		Create = 1,
		Edit = 2,
		Delete = 3,
		Mount = 4,
		Unmount = 5,
		Import = 6
	}
}
