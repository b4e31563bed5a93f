/*
 * A flags enum of mount service features that combine bitwise; Default sets no bits.
 */
using System;

namespace Solroto.Mount.Commons.Enums
{
    [Flags]
    public enum MountServiceCapabilities
    {
        Default = 0,
        UserInterface = 1 << 0,
        AdminRequired = 1 << 1
    }
}
