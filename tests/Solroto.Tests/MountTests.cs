/*
 * Pairs a backend with the mount service the factory gives for the Vera id and mounts through the
 * driver, judging each mount by the last MountUpdateArgs it reported. The driver's table of
 * mounted volumes is static and lives as long as the process. Tests that mount therefore unmount
 * at the end, and each uses its own letters.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Solroto.Backend.Commons.Interfaces;
using Solroto.Core.Commons.Models.Mount;
using Solroto.Core.Commons.Models.Mount.Enums;
using Solroto.Core.Commons.Storage.Interfaces;
using Solroto.Core.Models.Meta;
using Solroto.Mount.Commons.Interfaces;
using Solroto.Mount.Commons.Models;
using Solroto.Mount.Factories;
using Solroto.Mount.Services.Vera;
using Xunit;

namespace Solroto.Tests
{
    public class MountTests
    {
        /// <summary>
        /// The id the factory maps to VeraMountService; any other id gives null.
        /// </summary>
        private static readonly Guid VeraMountId = new Guid("95D3E767-480F-47D7-9951-0EF9109AABF2");

        // Joined as SolrotoContainerBuilder joins them (its ContainerMeta step aside: WPF's Color cannot load here).
        private static (IBackend Backend, IMountService MountService) Build(string source, string mountPoint) =>
            (BackendTests.BuildBackend(source), MountServiceFactory.GetMountServiceInstance(new MountMeta { ServiceId = VeraMountId, MountPoint = mountPoint }, null, null));

        private static List<MountUpdateArgs> Mount((IBackend Backend, IMountService MountService) container, string password)
        {
            var updates = new List<MountUpdateArgs>();
            // Every update is collected so a test can check the last one, or that none came at
            // all.
            container.MountService.Mount(container.Backend, "safe", TestFolder.Secure(password), arg => updates.Add(arg), false);
            return updates;
        }

        [Fact]
        public void FactoryGivesVeraServiceForItsIdOnly()
        {
            Assert.IsType<VeraMountService>(MountServiceFactory.GetMountServiceInstance(new MountMeta { ServiceId = VeraMountId, MountPoint = "E" }, null, null));
            Assert.Null(MountServiceFactory.GetMountServiceInstance(new MountMeta { ServiceId = Guid.NewGuid() }, null, null));
        }

        [Fact]
        public void MountsOnTheMetaLetterUntilUnmounted()
        {
            using var folder = new TestFolder();
            var path = folder.File("m.safe");
            // Both pairs point at one file, through "Q" and "q:", so the test can check that the
            // two spellings mean the same letter.
            var viaUpper = Build(path, "Q");
            var viaLower = Build(path, "q:");
            // Size 0 with dynamic size gives a container holding just its header.
            viaUpper.Backend.CreateContainer(0, true, TestFolder.Secure("pw"), null);

            var wrong = Mount(viaUpper, "bad");
            // A wrong password ends on the error task with the invalid-password code.
            Assert.Equal(MountTasks.MOUNT_ERROR, wrong[^1].CurrentTask);
            Assert.Equal((long)MountErrorCodes.MOUNT_ERROR_INVALID_PASSWORD, wrong[^1].ErrorCode);

            var mounted = Mount(viaLower, "pw");
            Assert.Equal(MountTasks.MOUNT_FINALIZED, mounted[^1].CurrentTask);
            Assert.Equal((long)MountErrorCodes.MOUNT_SUCCESS, mounted[^1].ErrorCode);
            // With the container mounted through "q:", mounting it again through "Q" is refused as
            // already mounted.
            Assert.Equal((long)MountErrorCodes.MOUNT_ERROR_ALREADY_MOUNTED, Mount(viaUpper, "pw")[^1].ErrorCode);

            // Unmounting through "Q" frees the mount made through "q:". If the two named different
            // letters, the next mount would still find the file mounted.
            viaUpper.MountService.Unmount(viaUpper.Backend);
            Assert.Equal(MountTasks.MOUNT_FINALIZED, Mount(viaUpper, "pw")[^1].CurrentTask);
            // The table outlives this test, so the mount is undone before it ends.
            viaUpper.MountService.Unmount(viaUpper.Backend);
        }

        [Fact]
        public void TakenLetterAndEmptyLetterMountNothing()
        {
            using var folder = new TestFolder();
            var first = Build(folder.File("1.safe"), "R");
            var second = Build(folder.File("2.safe"), "r");
            // Same file as first, but with no mount point at all.
            var noLetter = Build(folder.File("1.safe"), "");
            first.Backend.CreateContainer(0, true, TestFolder.Secure("pw"), null);
            second.Backend.CreateContainer(0, true, TestFolder.Secure("pw"), null);

            // An empty mount point gives no update at all, not even the preparing one the driver
            // reports first.
            Assert.Empty(Mount(noLetter, "pw"));
            Assert.Equal(MountTasks.MOUNT_FINALIZED, Mount(first, "pw")[^1].CurrentTask);
            // "r" is the letter "R" already holds, so a different container is refused that
            // letter.
            Assert.Equal((long)MountErrorCodes.MOUNT_ERROR_DRIVELETTER_NOT_AVAILABLE, Mount(second, "pw")[^1].ErrorCode);
            first.MountService.Unmount(first.Backend);
        }

        [Fact]
        public void MountPointsAreFreeLettersLessStoredOnes()
        {
            // A stored container already claims E, so E must not be offered even if no drive uses
            // it.
            var repository = new MetaList(new SolrotoMeta { Id = Guid.NewGuid(), MountMeta = new MountMeta { MountPoint = "E" } });
            // A drive name such as "C:\" becomes "C".
            var inUse = DriveInfo.GetDrives().Select(d => d.Name.Replace(":\\", "")).ToList();

            var points = new VeraMountPointService(null, repository).GetAllAvailableMountPoints();

            // Expected is A to Z in order, less letters in use and E; for example, with C and D in
            // use it starts A, B, F.
            var expected = Enumerable.Range('A', 26).Select(i => ((char)i).ToString()).Except(inUse).Where(l => l != "E");
            Assert.Equal(expected, points);
        }

        /// <summary>
        /// In-memory repository: Update and the transaction methods do nothing, suppressEvent is
        /// ignored and the events are never raised.
        /// </summary>
        internal class MetaList : IRepository<SolrotoMeta>
        {
            private readonly List<SolrotoMeta> _items;
            public MetaList(params SolrotoMeta[] items) => _items = items.ToList();
            public IQueryable<SolrotoMeta> GetAll() => _items.AsQueryable();
            public SolrotoMeta GetById(Guid id) => _items.SingleOrDefault(m => m.Id == id);
            public void Add(SolrotoMeta item, bool suppressEvent = false) => _items.Add(item);
            public void Update(SolrotoMeta item, bool suppressEvent = false) { }
            public void Delete(SolrotoMeta item, bool suppressEvent = false) => _items.Remove(item);
            public void Delete(Guid id, bool suppressEvent = false) => _items.RemoveAll(m => m.Id == id);
            public void BeginTransaction() { }
            public void Commit() { }
            public void Rollback() { }
            public event Action<SolrotoMeta> OnItemAdded;
            public event Action<SolrotoMeta> OnItemRemoved;
            public event Action<SolrotoMeta> OnItemUpdated;
        }
    }
}
