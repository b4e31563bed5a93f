/*
 * Watches each mounted container's drive and turns file-system notifications into LogFileEvent
 * messages for the activity log. StartWatcher and StopWatcher messages create and dispose one
 * watcher per container id, guarded by a lock. Created and changed notifications are debounced per
 * full path with a one-shot 0.5 second timer, while deletes and renames are published at once.
 * Ignore drops system folders, directories, and hidden or temporary items before anything is
 * published.
 */
using Solroto.Model;
using Solroto.Model.Enums;
using Solroto.Services.Base;
using Solroto.Services.Interfaces.Settings;
using Solroto.Services.MessageHub.Messages.Containers;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Timers;

using AbLog.Commons.Interfaces;
using Easy.MessageHub;

namespace Solroto.Services.Logs
{
    public class ContainerFileWatcherService : SolrotoBaseService
    {
        #region Private Fields

        private readonly IMessageHub _messageHub;
        private readonly ISettingsService _settingsService;
        /// <summary>
        /// Static, so every instance of this service shares the same lock.
        /// </summary>
        private static readonly object _lock = new();
        private const double _debounceTime = 500; // 0.5 seconds debounce time to prevent faulty duplicates
        /// <summary>
        /// Keyed by container id and changed only inside the lock.
        /// </summary>
        private readonly Dictionary<string, FileSystemWatcher> _fileWatchers = new();
        /// <summary>
        /// Concurrent because watcher callbacks and timer Elapsed handlers run on other threads.
        /// Keyed by full path, and the timer itself publishes the event type that created it.
        /// </summary>
        private readonly ConcurrentDictionary<string, Timer> _debounceTimers = new();

        /// <summary>
        /// Matched as substrings anywhere in the path.
        /// </summary>
        private readonly List<string> _ignoredDirectories = new()
        {
            "System Volume Information",
            "$RECYCLE.BIN"
        };

        #endregion Private Fields

        #region Public Constructors

        public ContainerFileWatcherService(IAbLog logger, IMessageHub messageHub, ISettingsService settingsService) : base(logger)
        {
            _messageHub = messageHub;
            _settingsService = settingsService;
            SubscribeToMessages();
        }

        /// <summary>
        /// Read from settings on every call rather than cached.
        /// </summary>
        public bool IsEnabled => (bool)_settingsService.Get("enableactivitylogs");

        #endregion Public Constructors

        #region Private Methods

        private void SubscribeToMessages()
        {
            _messageHub.Subscribe<StartWatcher>(StartWatcher);
            _messageHub.Subscribe<StopWatcher>(StopWatcher);
        }

        private void StartWatcher(StartWatcher msg)
        {
            // When logging is disabled no watcher is created. The stop handler below still stops a
            // watcher started while logging was enabled.
            if (!IsEnabled)
                return;

            lock (_lock)
            {
                var containerId = msg.ContainerId.ToString();

                // A second start for the same id only warns, and the first watcher stays in use.
                if (_fileWatchers.ContainsKey(containerId))
                {
                    _log?.Warn($"CFSW has been already created for '{containerId}'");
                    return;
                }

                var watcher = new ContainerFileSystemWatcher(containerId)
                {
                    Filter = "",
                    IncludeSubdirectories = true,
                    Path = msg.SolrotoMeta.MountMeta.MountPoint + ":\\"
                };

                watcher.Changed += OnChanged;
                watcher.Created += OnCreated;
                watcher.Deleted += OnDeleted;
                watcher.Renamed += OnRenamed;

                // Raising is turned on only after all handlers are attached.
                watcher.EnableRaisingEvents = true;
                _fileWatchers.Add(containerId, watcher);
            }
        }

        private void StopWatcher(StopWatcher msg)
        {
            // Returns early only when logging is off and no watcher exists; a watcher started
            // while logging was on is still removed.
            if (!IsEnabled && !_fileWatchers.ContainsKey(msg.ContainerId))
                return;

            lock (_lock)
            {
                if (_fileWatchers.TryGetValue(msg.ContainerId, out var watcher))
                {
                    // Events are stopped before Dispose, and the entry is removed so a later start
                    // for the same id can create a new watcher.
                    watcher.EnableRaisingEvents = false;

                    watcher.Dispose();

                    _fileWatchers.Remove(msg.ContainerId);
                    return;
                }

                _log?.Warn($"CFSW has not been found for '{msg.ContainerId}'");
            }
        }

        private void OnChanged(object sender, FileSystemEventArgs e)
        {
            if (e.ChangeType != WatcherChangeTypes.Changed)
                return;

            if (Ignore(e.FullPath))
                return;

            // Example: writes at 0, 200 and 400 ms each restart the timer, so a single Changed
            // event is published at about 900 ms.
            if (_debounceTimers.TryGetValue(e.FullPath, out var existingTimer))
            {
                existingTimer.Stop();
                existingTimer.Start();
            }
            else
            {
                var timer = new Timer(_debounceTime);
                timer.Elapsed += (s, args) =>
                {
                    timer.Stop();
                    _debounceTimers.TryRemove(e.FullPath, out _);

                    // The container id comes from the watcher that raised the event.
                    if (sender is ContainerFileSystemWatcher watcher)
                        _messageHub.Publish(new LogFileEvent(FileEventType.Changed, watcher.ContainerId, e.FullPath));
                };
                // With AutoReset off the timer fires once; the handler also removes the entry so
                // the next change starts a new timer.
                timer.AutoReset = false;
                _debounceTimers[e.FullPath] = timer;
                timer.Start();
            }
        }

        private void OnCreated(object sender, FileSystemEventArgs e)
        {
            if (Ignore(e.FullPath))
                return;

            // Created and Changed share the timer map. A Changed within 0.5 s of a Created on the
            // same path restarts the Created timer and is absorbed, so only Created is logged.
            if (_debounceTimers.TryGetValue(e.FullPath, out var existingTimer))
            {
                existingTimer.Stop();
                existingTimer.Start();
            }
            else
            {
                var timer = new Timer(_debounceTime);
                timer.Elapsed += (s, args) =>
                {
                    timer.Stop();
                    _debounceTimers.TryRemove(e.FullPath, out _);

                    if (sender is ContainerFileSystemWatcher watcher)
                        _messageHub.Publish(new LogFileEvent(FileEventType.Created, watcher.ContainerId, e.FullPath));
                };
                timer.AutoReset = false;
                _debounceTimers[e.FullPath] = timer;
                timer.Start();
            }
        }

        /// <summary>
        /// Not debounced. The path no longer exists, so only the system-folder check in Ignore can
        /// apply.
        /// </summary>
        private void OnDeleted(object sender, FileSystemEventArgs e)
        {
            if (Ignore(e.FullPath))
                return;

            if (sender is ContainerFileSystemWatcher watcher)
                _messageHub.Publish(new LogFileEvent(FileEventType.Deleted, watcher.ContainerId, e.FullPath));
        }

        /// <summary>
        /// Only the new path is checked by Ignore, and both the old and the new path are published.
        /// </summary>
        private void OnRenamed(object sender, RenamedEventArgs e)
        {
            if (Ignore(e.FullPath))
                return;

            if (sender is ContainerFileSystemWatcher watcher)
                _messageHub.Publish(new LogFileEvent(FileEventType.Renamed, watcher.ContainerId, e.OldFullPath, e.FullPath));
        }

        /// <summary>
        /// Returns true for paths under an ignored folder and for existing items that are
        /// directories, hidden or temporary. An item that is already gone, or any exception while
        /// reading attributes, counts as not ignored.
        /// </summary>
        private bool Ignore(string filePath)
        {
            try
            {
                // skip system directories (e.g. System Volume Information & $RECYCLE.BIN)
                if (_ignoredDirectories.Any(x => filePath.Contains(x)))
                    return true;

                // detect hidden/temporary files and directories
                if (File.Exists(filePath) || Directory.Exists(filePath))
                {
                    // File.GetAttributes also works for directories, so the Directory flag here
                    // filters out folder-level events.
                    var attributes = File.GetAttributes(filePath);
                    var isDirectory = attributes.HasFlag(FileAttributes.Directory);
                    var isHidden = attributes.HasFlag(FileAttributes.Hidden);
                    var isTemporary = attributes.HasFlag(FileAttributes.Temporary);

                    return isDirectory || isHidden || isTemporary;
                }
            }
            catch { }

            return false;
        }

        #endregion Private Methods
    }
}
