/*
 * Accent modes for AccentPolicy; SetBlur uses acrylic blur behind (4) unless a caller passes
 * another.
 */
namespace Solroto.WindowEffects.Win32Native.Enums;

public enum AccentState
{
    ACCENT_DISABLED = 0,
    ACCENT_ENABLE_GRADIENT = 1,
    ACCENT_ENABLE_TRANSPARENTGRADIENT = 2,
    ACCENT_ENABLE_BLURBEHIND = 3,
    ACCENT_ENABLE_ACRYLICBLURBEHIND = 4,
    ACCENT_INVALID_STATE = 5
}
