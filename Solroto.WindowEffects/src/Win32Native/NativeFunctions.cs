/*
 * Declares the user32 entry point SetWindowCompositionAttribute; SetBlur passes a window handle
 * and the data block by reference, ignoring the int result.
 */
using System;
using System.Runtime.InteropServices;
using Solroto.WindowEffects.Win32Native.Structs;

namespace Solroto.WindowEffects.Win32Native;

public static class NativeFunctions
{
    [DllImport("user32.dll", EntryPoint = "SetWindowCompositionAttribute")]
    public static extern int SetWindowCompositionAttribute(IntPtr hwnd, ref WindowCompositionAttributeData data);
}
