/*
 * Names the result codes of a mount: a positive success value and distinct negative values for
 * each failure kind.
 */
namespace Solroto.Core.Commons.Models.Mount.Enums;

/// <summary>
///     Error codes from Mount task
/// </summary>
public enum MountErrorCodes
{
    /// <summary>
    /// Success is 1, not 0, so a default or zeroed code matches no member.
    /// </summary>
    MOUNT_SUCCESS = 1,
    MOUNT_ERROR = -1,
    MOUNT_ERROR_RANDOM_INIT = -2,
    MOUNT_ERROR_ALREADY_MOUNTED = -3,
    MOUNT_ERROR_DRIVELETTER_NOT_AVAILABLE = -4,
    MOUNT_ERROR_SAFE_ALREADY_IN_USE = -5,
    MOUNT_ERROR_INVALID_PASSWORD = -6
}
