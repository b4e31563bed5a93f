/*
 * Builds a VeraBackend the way the program's builder does and checks container creation, the
 * progress steps it reports, the result codes of a password change and the backend's null check.
 * BuildBackend is shared with the mount and service tests, so they create containers through the
 * same path.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Solroto.Backend;
using Solroto.Backend.Commons.Interfaces;
using Solroto.Backend.Commons.Models;
using Solroto.Backend.Services.Vera;
using Solroto.Backend.Services.Vera.Factories;
using Solroto.Backend.Services.Vera.Operators;
using Solroto.Core.Commons.Models.Progress;
using Solroto.Core.Commons.Models.Progress.Enums;
using Xunit;

namespace Solroto.Tests
{
    public class BackendTests
    {
        /// <summary>
        /// The id placed in the meta; BuildBackend always uses the Vera factory, whatever this id
        /// is.
        /// </summary>
        internal static readonly Guid VeraBackendId = new Guid("BC2E337D-C484-49D6-B98A-3AD65BD79655");

        // Built as SolrotoContainerBuilder.SetBackend builds it, the factory chosen by id aside.
        internal static IBackend BuildBackend(string source)
        {
            var factory = new VeraBackendFactory(source, "safe", null, null);
            // Construct runs the factory's builder over the meta, and the backend is read from
            // that builder afterwards.
            new BackendBuildDirector(factory).Construct(new BackendMeta { ServiceId = VeraBackendId, Source = source });
            return factory.BackendBuilder.GetBackend();
        }

        [Fact]
        public void CreatesContainerWithProgressAndChangesItsPassword()
        {
            using var folder = new TestFolder();
            var path = folder.File("a.safe");
            var backend = BuildBackend(path);
            var steps = new List<ProgressSubTasks>();

            // Dynamic size is off, so the file is expected at exactly 3 * 1024 * 1024 = 3,145,728
            // bytes.
            backend.CreateContainer(3 * 1024 * 1024, false, TestFolder.Secure("old"), arg => steps.Add(arg.CurrentSubTask));

            Assert.Equal(3 * 1024 * 1024, new FileInfo(path).Length);
            // INITIALIZE is reported first and SUCCESS last, with FORMAT_CONTAINER somewhere
            // between them.
            Assert.Equal(ProgressSubTasks.INITIALIZE, steps[0]);
            Assert.Equal(ProgressSubTasks.SUCCESS, steps[^1]);
            Assert.Contains(ProgressSubTasks.FORMAT_CONTAINER, steps);
            Assert.Equal(path, backend.GetMetaInformation().Source);

            // A wrong old password is expected to give 3 and a successful change 0. After the
            // change "old" no longer verifies, so it gives 3 again.
            Assert.Equal(3, backend.ChangePassword(TestFolder.Secure("wrong"), TestFolder.Secure("new")));
            Assert.Equal(0, backend.ChangePassword(TestFolder.Secure("old"), TestFolder.Secure("new")));
            Assert.Equal(3, backend.ChangePassword(TestFolder.Secure("old"), TestFolder.Secure("other")));
        }

        [Fact]
        public void OverloadsWithoutProgressStillCreateTheContainer()
        {
            using var folder = new TestFolder();
            var path = folder.File("b.safe");

            // Uses the overload that takes only a password.
            BuildBackend(path).CreateContainer(TestFolder.Secure("pw"));

            Assert.True(File.Exists(path));
            // A backend built anew over the same path can change the password, so the container
            // was written with "pw".
            Assert.Equal(0, BuildBackend(path).ChangePassword(TestFolder.Secure("pw"), TestFolder.Secure("pw2")));
        }

        [Fact]
        public void FailedCreationReportsFailureAndMissingContainerCannotChangePassword()
        {
            using var folder = new TestFolder();
            // The parent folder "missing" is never created, so opening the file fails with
            // DirectoryNotFoundException, an IOException subclass, hence ThrowsAny.
            var path = Path.Combine(folder.Path, "missing", "c.safe");
            var backend = BuildBackend(path);
            var steps = new List<ProgressSubTasks>();

            Assert.ThrowsAny<IOException>(() => backend.CreateContainer(1024, false, TestFolder.Secure("pw"), arg => steps.Add(arg.CurrentSubTask)));
            // FAILURE must be the last step reported before the exception leaves CreateContainer.
            Assert.Equal(ProgressSubTasks.FAILURE, steps[^1]);
            // With no container file the code is neither success (0) nor the wrong-password code
            // (3), so callers can tell a missing file from a bad password.
            Assert.NotEqual(0, backend.ChangePassword(TestFolder.Secure("pw"), TestFolder.Secure("x")));
            Assert.NotEqual(3, backend.ChangePassword(TestFolder.Secure("pw"), TestFolder.Secure("x")));
        }

        [Fact]
        public void BackendNeedsBothOperators()
        {
            // The container operator is given, so the exception must name the missing info
            // operator.
            var error = Assert.Throws<ArgumentNullException>(() => new VeraBackend(new VeraContainerOperator("x", null), null));
            Assert.Equal("infoOperator", error.ParamName);
        }
    }
}
