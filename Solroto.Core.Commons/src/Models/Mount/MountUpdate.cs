using System.Runtime.InteropServices;
using Solroto.Core.Commons.Models.Mount.Enums;

namespace Solroto.Core.Commons.Models.Mount;

/// <summary>
///     Call mount procedure pointer delegate
/// </summary>
[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
public delegate void MountUpdate(MountUpdateArgs arg);

/// <summary>
///     Call mount procedure pointer arguments
/// </summary>
public struct MountUpdateArgs
{
    /// <summary>
    ///     Current task in mount procedure pointer call.
    /// </summary>
    public MountTasks CurrentTask;
    /// <summary>
    ///     Total tasks in mount procedure pointer call.
    /// </summary>
    public ulong TotalTasks;
    /// <summary>
    ///     Error code from mount procedure pointer call.
    /// </summary>
    public long ErrorCode;
    /// <summary>
    ///     Extra error code from Windows API in mount procedure pointer call.
    /// </summary>
    public ulong WindowsErrorCode;
}
