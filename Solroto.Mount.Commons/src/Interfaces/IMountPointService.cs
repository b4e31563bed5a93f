/*
 * Contract for checking one mount point and listing the available ones; IsValid gives its reason
 * through an out value.
 */
using Solroto.Mount.Commons.Enums;
using System.Collections.Generic;

namespace Solroto.Mount.Commons.Interfaces
{
    public interface IMountPointService
    {
        bool IsValid(string mountPoint, out MountPointInvalidReasons mountPointInvalidReason);

        List<string> GetAllAvailableMountPoints();
    }
}
