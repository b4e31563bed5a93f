using System.Runtime.InteropServices;
using Solroto.Core.Commons.Models.Progress.Enums;

namespace Solroto.Core.Commons.Models.Progress;

/// <summary>
///     Call progress procedure pointer delegate
/// </summary>
[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
public delegate void ProgressUpdate(ProgressUpdateArgs arg);

/// <summary>
///     Call progress procedure pointer arguments
/// </summary>
public struct ProgressUpdateArgs
{
    /// <summary>
    ///     Current task in Task Progress call.
    /// </summary>
    public ProgressTasks CurrentTask;
    /// <summary>
    ///     Current position in progress data
    /// </summary>
    public ulong currentPosition;
    /// <summary>
    ///     Total position data for progress
    /// </summary>
    public ulong totalPosition;
    /// <summary>
    ///     Current sub-task in progress data
    /// </summary>
    public ProgressSubTasks CurrentSubTask;
    /// <summary>
    ///     Current position and total position set sub-task values in progress data
    /// </summary>
    public ulong currentSubTaskPosition, totalSubTaskPosition;
}
