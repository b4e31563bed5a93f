/*
 * Checks ActivityLogService end to end over a MessageHub and a real SQLite database in a temporary
 * folder. Each test publishes log, state, cleanup or reset messages, then reads the stored entries
 * back per container id through GetContainerLogsForContainerId, without waiting in between. The
 * constructor builds and starts the service with activity logs enabled. Dispose clears SQLite's
 * connection pools before it removes the folder.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using AbCommons.Models;
using Easy.MessageHub;
using Microsoft.Data.Sqlite;
using Solroto.Model;
using Solroto.Model.Enums;
using Solroto.Model.Logs;
using Solroto.Services.Logs;
using Solroto.Services.MessageHub.Messages.Containers;
using Solroto.Services.Providers;
using Solroto.Services.Settings;
using Solroto.Services.Translation;
using Xunit;

namespace Solroto.Tests
{
    public class ActivityLogServiceTests : IDisposable
    {
        /// <summary>
        /// Field initializers run before the constructor body, so the folder already exists when
        /// its path is used as the program name.
        /// </summary>
        private readonly TestFolder _folder = new();
        private readonly MessageHub _hub = new();
        private readonly TranslationService _translations = new(null);
        private readonly ActivityLogService _service;

        public ActivityLogServiceTests()
        {
            // A rooted program name puts the program's folder, and so activity.db, in the test folder.
            var appInformation = new AppInformation { AppName = _folder.Path };
            // Logging starts on; NothingIsLoggedWhileDisabled turns it off only through an
            // ActivityLogStateChanged message.
            var settings = new AppSettings { EnableActivityLogs = true };
            // The last argument is the connection factory: it receives the connection string the
            // service builds and returns a SqliteConnection for it.
            _service = new ActivityLogService(null, _hub, appInformation, _translations, new SettingsService(null, settings),
                null, new SolrotoDateTimeProvider(), connectionString => new SqliteConnection(connectionString));
            _service.Start();
        }

        public void Dispose()
        {
            // Pooled connections can keep activity.db open, and an open file would stop the folder
            // from being deleted.
            SqliteConnection.ClearAllPools();
            _folder.Dispose();
        }

        /// <summary>
        /// Each entry is turned into its translated text, so tests compare wording rather than
        /// fields.
        /// </summary>
        private async Task<List<string>> Texts(string containerId) =>
            (await _service.GetContainerLogsForContainerId(containerId)).Select(e => e.ToString(_translations)).ToList();

        [Fact]
        public async Task ContainerEventComesBackTranslated()
        {
            _hub.Publish(new LogContainerEvent(ContainerEventType.Mount, "a", ContainerEventOption.MountSuccessfully));

            var events = (await _service.GetContainerLogsForContainerId("a")).ToList();
            var logged = Assert.IsType<ContainerEvent>(Assert.Single(events));
            Assert.Equal(ContainerEventOption.MountSuccessfully, logged.Option);
            // Only the ending is compared, so whatever comes before the translated wording is not
            // pinned down.
            Assert.EndsWith(" Safe opened", logged.ToString(_translations));
            // Entries are kept per container id, so id "b" has none.
            Assert.Empty(await Texts("b"));
        }

        [Fact]
        public async Task NothingIsLoggedWhileDisabled()
        {
            // While logging is off, none of the three messages may leave an entry, whatever its
            // kind.
            _hub.Publish(new ActivityLogStateChanged(false));
            _hub.Publish(new LogContainerEvent(ContainerEventType.Create, "a"));
            _hub.Publish(new LogFileEvent(FileEventType.Created, "a", @"E:\x.txt"));
            Assert.Empty(await Texts("a"));

            _hub.Publish(new ActivityLogStateChanged(true));
            _hub.Publish(new LogContainerEvent(ContainerEventType.Create, "a"));
            // Single shows that the create published while logging was off was not stored late.
            Assert.EndsWith(" Safe created", Assert.Single(await Texts("a")));
        }

        [Fact]
        public async Task FileEventComesBackWithItsPaths()
        {
            _hub.Publish(new LogFileEvent(FileEventType.Renamed, "a", @"E:\old.txt", @"E:\new.txt"));

            Assert.EndsWith(@" File renamed: E:\old.txt to E:\new.txt", Assert.Single(await Texts("a")));
        }

        [Fact]
        public async Task DeleteCleanupAndResetRemoveWhatTheyShould()
        {
            // Each id gets two entries, one container event and one file event, so "b" counts 2
            // below.
            foreach (var id in new[] { "a", "b", "c" })
            {
                _hub.Publish(new LogContainerEvent(ContainerEventType.Import, id));
                _hub.Publish(new LogFileEvent(FileEventType.Deleted, id, @"E:\x.txt"));
            }

            // The delete returns true and removes only the entries of "a".
            Assert.True(await _service.DeleteActivityLogsForContainerId("a"));
            Assert.Empty(await Texts("a"));
            Assert.Equal(2, (await Texts("b")).Count);

            // The list names the ids to keep: "b" keeps both entries and "c", not listed, loses
            // its own.
            _hub.Publish(new CleanupActivityLog(new List<string> { "b" }));
            Assert.Equal(2, (await Texts("b")).Count);
            Assert.Empty(await Texts("c"));

            // A reset removes the entries of every container, including those of kept ids.
            _hub.Publish(new ResetActivityLogs());
            Assert.Empty(await Texts("b"));
        }
    }
}
