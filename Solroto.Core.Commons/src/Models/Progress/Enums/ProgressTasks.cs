namespace Solroto.Core.Commons.Models.Progress.Enums;

/// <summary>
///     Tasks in progress procedure call
/// </summary>
public enum ProgressTasks
{
    /// <summary>
    /// Native code sends this value, so keep it at 0.
    /// </summary>
    CREATE_CONTAINER = 0
}
