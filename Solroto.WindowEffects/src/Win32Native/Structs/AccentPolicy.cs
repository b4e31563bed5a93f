/*
 * Accent settings SetBlur fills and copies to unmanaged memory in field order; AccentFlags and
 * AnimationId stay zero.
 */
using Solroto.WindowEffects.Win32Native.Enums;

namespace Solroto.WindowEffects.Win32Native.Structs;

public struct AccentPolicy
{
    public AccentState AccentState;
    public uint AccentFlags;
    public uint GradientColor;
    public uint AnimationId;
}
