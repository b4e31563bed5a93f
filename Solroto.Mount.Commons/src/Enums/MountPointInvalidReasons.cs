/*
 * Lists the reasons a mount point can fail validation; None is zero.
 */
namespace Solroto.Mount.Commons.Enums
{
    public enum MountPointInvalidReasons
    {
        None,

        NotFound,

        NotSupported,

        InUse,
    }
}
