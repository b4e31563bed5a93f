/*
 * Lists drive letters free for a new mount. It starts from A through Z, drops the letters of
 * drives the system currently reports, then drops letters already recorded as mount points in
 * stored meta entries. Any failure during the listing is logged and yields a fixed pair of letters
 * instead. Validation of a single mount point is not supported and throws.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using AbLog.Commons.Interfaces;
using Solroto.Core;
using Solroto.Core.Commons;
using Solroto.Core.Commons.Storage.Interfaces;
using Solroto.Core.Models.Meta;
using Solroto.Mount.Commons.Enums;
using Solroto.Mount.Commons.Interfaces;

namespace Solroto.Mount.Services.Vera
{
    public class VeraMountPointService : IMountPointService
    {
        private readonly IAbLog _logger;
        private readonly IRepository<SolrotoMeta> _metaRepository;

        [DllImport("kernel32.dll", EntryPoint = "GetLogicalDrives", SetLastError = true)]
        internal static extern int GetLogicalDrives();

        public VeraMountPointService(
            IAbLog logger,
            IRepository<SolrotoMeta> metaRepository)
        {
            _logger = logger;
            _metaRepository = metaRepository;
        }

        public List<string> GetAllAvailableMountPoints()
        {
            try
            {
                // Codes 65 to 90 are the 26 uppercase letters; a drive named "C:\\" becomes "C"
                // after the Replace, so Except removes it from the candidates.
                List<string> result = Enumerable.Range(65, 26)
                    .Select(i => ((char)i).ToString())
                    .Except(
                        DriveInfo.GetDrives()
                            .Select(s => s.Name.Replace(":\\", "")))
                    .ToList();

                foreach (SolrotoMeta solrotoMeta in _metaRepository.GetAll())
                {
                    string currentLetter = solrotoMeta.MountMeta.MountPoint;

                    // The match is exact and case-sensitive, so a stored mount point such as "d"
                    // or "D:" does not remove "D" from the result.
                    if (result.Contains(currentLetter))
                    {
                        result.Remove(currentLetter);
                    }
                }

                return result;
            }
            catch (Exception e)
            {
                // The null-conditional call keeps a missing logger from throwing a second
                // exception inside the catch.
                _logger?.Error("Could not load available drives.", e);

                return new List<string>{"A","B"};
            }
        }

        public bool IsValid(string mountPoint, out MountPointInvalidReasons mountPointInvalidReason)
        {
            throw new NotSupportedException();
        }
    }
}
