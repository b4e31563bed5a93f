namespace Solroto.Core.Commons.Models.Mount.Enums;

/// <summary>
///     Tasks in mount procedure call
/// </summary>
public enum MountTasks
{
    /// <summary>
    /// The error task is -1 and the real steps run 1 to 3 in order.
    /// </summary>
    MOUNT_ERROR = -1,
    MOUNT_PREPARE = 1,
    MOUNT_ATTACH_DRIVER = 2,
    MOUNT_FINALIZED = 3
}
