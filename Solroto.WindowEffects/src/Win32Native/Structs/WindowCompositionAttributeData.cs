/*
 * Holds an attribute id plus a pointer and byte size for its payload; SetBlur frees that payload
 * once the call returns.
 */
using System;
using Solroto.WindowEffects.Win32Native.Enums;

namespace Solroto.WindowEffects.Win32Native.Structs;

public struct WindowCompositionAttributeData
{
    public WindowCompositionAttribute Attribute;
    public IntPtr Data;
    public int SizeOfData;
}
