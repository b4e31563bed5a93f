using System.Runtime.InteropServices;
using System.Windows;
using Solroto.WindowEffects.Win32Native;
using Solroto.WindowEffects.Win32Native.Enums;
using Solroto.WindowEffects.Win32Native.Structs;
using System.Windows.Interop;
using System.Windows.Media;

namespace Solroto.WindowEffects.BlurEffect;

/// <summary>
/// Applies a tinted blur to a WPF window by passing an accent policy to the window composition API.
/// </summary>
public class WindowBlurEffect
{
    private uint _blurBackgroundColor;

    public void SetBlur(
        Window targetWindow,
        Color backgroundColor,
        uint opacity,
        AccentState accentState = AccentState.ACCENT_ENABLE_ACRYLICBLURBEHIND
    )
    {
        var windowHelper = new WindowInteropHelper(targetWindow);

        _blurBackgroundColor = ConvertColorToUint(backgroundColor);

        // Alpha comes from opacity shifted into the top byte, so only values 0 to 255 survive;
        // higher bits shift out. Example: opacity 128, packed colour 0x332211 gives 0x80332211.
        var accent = new AccentPolicy
        {
            AccentState = accentState,
            GradientColor = (opacity << 24) | (_blurBackgroundColor & 0xFFFFFF)
        };

        var accentStructSize = Marshal.SizeOf(accent);

        var accentPtr = Marshal.AllocHGlobal(accentStructSize);
        Marshal.StructureToPtr(accent, accentPtr, false);

        var data = new WindowCompositionAttributeData
        {
            Attribute = WindowCompositionAttribute.WCA_ACCENT_POLICY,
            SizeOfData = accentStructSize,
            Data = accentPtr
        };

        // The handle is zero until the window has been shown or its source created, so calling
        // earlier has no visible effect.
        NativeFunctions.SetWindowCompositionAttribute(windowHelper.Handle, ref data);

        // Freed right after the call; an exception in between leaks the buffer.
        Marshal.FreeHGlobal(accentPtr);
    }

    private uint ConvertColorToUint(Color backgroundColor)
    {
        // Packs as 0xBBGGRR, the order the accent gradient colour is read in, dropping alpha; red
        // 0x11, green 0x22, blue 0x33 gives 0x332211.
        return ((uint)(backgroundColor.B << 16 | backgroundColor.G << 8 | backgroundColor.R) & 0xFFFFFF);
    }
}
