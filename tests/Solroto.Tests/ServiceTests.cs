/*
 * Checks four services on their own. SettingsService looks up keys regardless of case, and
 * PasswordDataStorageService writes and reads its file and rejects bad input.
 * ContainerFileWatcherService starts and stops watchers on hub messages, and VeraCryptMetaService
 * reports the driver version and mounted volumes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Easy.MessageHub;
using Solroto.Core.Models.Meta;
using Solroto.Model;
using Solroto.Mount.Factories;
using Solroto.Mount.Commons.Models;
using Solroto.Services.Encryption;
using Solroto.Services.Encryption.Models;
using Solroto.Services.Logs;
using Solroto.Services.MessageHub.Messages.Containers;
using Solroto.Services.Settings;
using Solroto.Services.VeraCrypt;
using Xunit;

namespace Solroto.Tests
{
    public class ServiceTests
    {
        [Fact]
        public void SettingsAreFoundWhateverTheKeysCase()
        {
            var settings = new AppSettings { EnableActivityLogs = false, DefaultSafePath = @"C:\Safes" };
            var service = new SettingsService(null, settings);

            // Lower-case keys still find the setting; the value comes back as object, hence the
            // boxed comparisons.
            Assert.Equal(false, service.Get("enableactivitylogs"));
            Assert.Equal(@"C:\Safes", service["DefaultSafePath"]);
            // ShowExplorer is not set here, yet true is expected, so a setting at its default is
            // found too.
            Assert.Equal(true, service["showexplorer"]);
            // An unknown key gives null rather than an exception.
            Assert.Null(service.Get("nosuchsetting"));
        }

        [Fact]
        public void StoredPasswordDataIsReadBack()
        {
            using var folder = new TestFolder();
            var path = folder.File("passwords.json");
            var service = new PasswordDataStorageService(null);
            var id = Guid.NewGuid();

            service.Write(path, new Dictionary<Guid, PasswordData> { [id] = new PasswordData { Id = id, Password = new byte[] { 1, 2 }, Entropy = new byte[] { 3 } } });
            var read = service.Read(path);

            Assert.Equal(new byte[] { 1, 2 }, read[id].Password);
            Assert.Equal(new byte[] { 3 }, read[id].Entropy);
            // A missing file and a blank path are errors rather than an empty result, and a blank
            // path is rejected when writing as well.
            Assert.Throws<FileNotFoundException>(() => service.Read(folder.File("missing.json")));
            Assert.Throws<ArgumentException>(() => service.Read(" "));
            Assert.Throws<ArgumentException>(() => service.Write("", read));

            // A missing parent folder is made; a corrupt file is an error, not an empty store.
            var nested = Path.Combine(folder.Path, "sub", "passwords.json");
            service.Write(nested, read);
            Assert.Equal(new byte[] { 1, 2 }, service.Read(nested)[id].Password);
            File.WriteAllText(path, "{ no json");
            // Text that is not valid JSON must raise InvalidDataException.
            Assert.Throws<InvalidDataException>(() => service.Read(path));
        }

        [Fact]
        public void WatcherStartedWhileLoggingWasOnStopsAfterLoggingIsSwitchedOff()
        {
            using var folder = new TestFolder();
            // The watcher watches "<mount point>:\", here a folder of that name in the test folder.
            Directory.CreateDirectory(folder.File("w:\\"));
            var settings = new AppSettings { EnableActivityLogs = true };
            var hub = new MessageHub();
            var service = new ContainerFileWatcherService(null, hub, new SettingsService(null, settings));
            // The private watcher table is read by name, so renaming _fileWatchers breaks this
            // line.
            var watchers = (IDictionary)typeof(ContainerFileWatcherService).GetField("_fileWatchers", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(service);
            // The mount point is the folder path plus "w", so the watched folder is the one made
            // above.
            var meta = new SolrotoMeta { Id = Guid.NewGuid(), MountMeta = new MountMeta { MountPoint = folder.File("w") } };

            hub.Publish(new StartWatcher(meta));
            Assert.Single(watchers);

            // Logging is switched off after the watcher started; the stop must still remove it.
            settings.EnableActivityLogs = false;
            hub.Publish(new StopWatcher(meta.Id.ToString()));
            Assert.Empty(watchers);
        }

        [Fact]
        public void VeraCryptVersionMatchesAndMountedVolumesAreKnown()
        {
            using var folder = new TestFolder();
            var path = folder.File("v.safe");
            var service = new VeraCryptMetaService(null);
            var found = 0;

            Assert.True(service.DoesVersionMatch(ref found));
            // The version the check found is handed back through the ref argument and must equal
            // the one the service expects.
            Assert.Equal(service.VeraCryptVersion, found);

            var backend = BackendTests.BuildBackend(path);
            backend.CreateContainer(0, true, TestFolder.Secure("pw"), null);
            // The Vera mount id again, with S, a letter the mount tests don't use, because the
            // driver's table of mounted volumes is shared by every test in the process.
            var mountService = MountServiceFactory.GetMountServiceInstance(
                new MountMeta { ServiceId = new Guid("95D3E767-480F-47D7-9951-0EF9109AABF2"), MountPoint = "S" }, null, null);

            Assert.False(service.IsMountedVolume(path));
            mountService.Mount(backend, "v", TestFolder.Secure("pw"), null, false);
            // The path counts as mounted only between Mount and Unmount.
            Assert.True(service.IsMountedVolume(path));
            mountService.Unmount(backend);
            Assert.False(service.IsMountedVolume(path));
        }
    }
}
