namespace Solroto.Core.Commons.Models.Progress.Enums;

/// <summary>
///     Sub-tasks in progress procedure call
/// </summary>
public enum ProgressSubTasks
{
    /// <summary>
    /// Sub-task values are negative for failure, zero for success and positive for work steps.
    /// </summary>
    FAILURE = -1,
    SUCCESS = 0,
    INITIALIZE = 1,
    ATTACH_DRIVER = 2,
    CREATE_TEMPORARY_HEADER = 3,
    PREALLOCATE_CONTAINER = 4,
    WRITE_HEADER = 5,
    FORMAT_CONTAINER = 6
}
