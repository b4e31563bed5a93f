/*
 * Sequential layout mirrors Win32 LASTINPUTINFO; StructureSize must hold the struct's size before
 * native calls.
 */
using System.Runtime.InteropServices;

namespace Solroto.Model
{
    // using LASTINPUTINFO struct.
    [StructLayout(LayoutKind.Sequential)]
    public struct LastUserActivity
    {
        public uint StructureSize;
        public uint LastInputTickCount;
    }
}
