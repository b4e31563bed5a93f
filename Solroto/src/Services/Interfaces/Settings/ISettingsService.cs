namespace Solroto.Services.Interfaces.Settings
{
  /// <summary>
  /// Interface for a SettingsService
  /// </summary>
  public interface ISettingsService
  {
    /// <summary>
    /// Gets the value of the property as an Object the given key identifies
    /// </summary>
    /// <param name="key">The key of the setting as a string</param>
    /// <returns>The value of the setting</returns>
    public object Get(string key);


    /// <summary>
    /// Gets the value of the property as an Object the given key identifies
    /// </summary>
    /// <param name="key">The key of the setting as a string</param>
    /// <returns>The value of the setting</returns>
    public object this[string key]
    {
      // Read-only, so settings cannot be written through this contract. The value comes back as
      // object, so callers must cast it to the type they expect.
      get;
    }
  }
}
