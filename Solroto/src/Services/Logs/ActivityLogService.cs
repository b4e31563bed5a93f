/*
 * Records container and file activity in a local SQLite database and answers per-container queries
 * on it. Start migrates the schema, reads the enabled flag, then subscribes to message hub
 * messages, and nearly all work runs in those handlers. Every database step opens its own
 * connection through the injected factory and works inside a transaction. Errors are logged and
 * swallowed, so callers see an empty result or false. Only the two insert paths check _isEnabled,
 * while reads, deletes, cleanup and reset always run.
 */
using AbCommons.Helper;
using AbCommons.Models;
using AbLog.Commons.Interfaces;
using Autofac;
using Solroto.Core.Commons.Providers.Interfaces;
using Solroto.Model;
using Solroto.Model.Enums;
using Solroto.Model.Logs;
using Solroto.Services.Base;
using Solroto.Services.Interfaces.Dialogs;
using Solroto.Services.Interfaces.Settings;
using Solroto.Services.Interfaces.Translation;
using Solroto.Services.MessageHub.Messages.Containers;
using Dapper;
using DbUp;
using Easy.MessageHub;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows;

namespace Solroto.Services.Logs
{
    /// <summary>
    /// Register it as IStartable so Start runs once at container build; until then no message is
    /// handled.
    /// </summary>
    public class ActivityLogService : SolrotoBaseService, IStartable
    {
        #region Private Fields

        private readonly IMessageHub _messageHub;
        /// <summary>
        /// Built once in the constructor as "DataSource=" followed by the database file path.
        /// </summary>
        private readonly string _dbConnectionString;
        /// <summary>
        /// Takes the connection string and returns a connection that OpenConnection then opens.
        /// </summary>
        private readonly Func<string, IDbConnection> _dbConnectionFactory;
        private readonly ITranslationService _translationService;
        private readonly ISettingsService _settingsService;
        private readonly IDialogService _dialogService;
        private readonly IDateTimeProvider _dateTimeProvider;
        /// <summary>
        /// Starts false, is set in Start from settings, and is changed at runtime by
        /// ActivityLogStateChanged.
        /// </summary>
        private bool _isEnabled;

        #endregion Private Fields

        #region Public Constructors

        public ActivityLogService(
            IAbLog logger,
            IMessageHub messageHub,
            AppInformation appInformation,
            ITranslationService translationService,
            ISettingsService settingsService,
            IDialogService dialogService,
            IDateTimeProvider dateTimeProvider,
            Func<string, IDbConnection> dbConnectionFactory) : base(logger)
        {
            _messageHub = messageHub;
            _translationService = translationService;
            _settingsService = settingsService;
            _dialogService = dialogService;
            _dateTimeProvider = dateTimeProvider;

            _dbConnectionFactory = dbConnectionFactory;

            // The database file sits in the application's local app data folder under a fixed file
            // name.
            var localAppDataFolder = ApplicationPathHelper.GetApplicationLocalAppDataPath(appInformation);
            var dbLogFile = Path.Combine(localAppDataFolder, StringConstants.ActivityLogDatabaseFileName);
            _dbConnectionString = $"DataSource={dbLogFile}";
        }

        #endregion Public Constructors

        #region Public Methods

        public void Start()
        {
            // Migration comes first so the tables exist before any handler writes. If it fails,
            // subscribing still happens and each later database error is logged on its own.
            if (!CreateDatabaseFile())
                _log?.Error("Error while initializing database.");

            try
            {
                // If the lookup throws or the value cannot be unboxed to bool, the exception is
                // ignored and logging stays off.
                _isEnabled = (bool)_settingsService.Get("enableactivitylogs");
            }
            catch { }

            SubscribeToMessages();
        }

        /// <summary>
        /// A blank id returns an empty sequence without touching the database. Both tables are
        /// queried with the same parameter, and the results are appended with container events
        /// first, unsorted, so callers order them as needed (export sorts by TimeStamp).
        /// </summary>
        public async Task<IEnumerable<BaseLogEvent>> GetContainerLogsForContainerId(string containerId)
        {
            if (string.IsNullOrWhiteSpace(containerId))
                return Enumerable.Empty<BaseLogEvent>();

            try
            {
                // The transaction is only read under and is disposed without Commit.
                using (var connection = OpenConnection())
                using (var transaction = connection.BeginTransaction())
                {
                    var events = new List<BaseLogEvent>();

                    const string containerSql = "SELECT * FROM ContainerEvents WHERE ContainerId = @containerId";
                    var parameters = new DynamicParameters();
                    parameters.Add("@containerId", containerId);
                    // Dapper maps result columns onto ContainerEvent properties by name.
                    var containerEvents = await connection.QueryAsync<ContainerEvent>(containerSql, parameters);

                    const string fileEventSql = "SELECT * FROM FileEvents WHERE ContainerId = @containerId";
                    var fileEvents = await connection.QueryAsync<FileEvent>(fileEventSql, parameters);

                    _log?.Debug($"Activity logs for container id {containerId} successfully retrieved");

                    events.AddRange(containerEvents);
                    events.AddRange(fileEvents);

                    return events;
                }
            }
            catch (Exception ex)
            {
                _log?.Error($"Error while retrieving activity logs for container id {containerId}", ex);
            }

            // Reached only after an exception, so a caller cannot tell a failure from a container
            // with no logs.
            return Enumerable.Empty<BaseLogEvent>();
        }

        /// <summary>
        /// Both deletes share one transaction, and Commit is reached only if both succeed. Returns
        /// false for a blank id or any exception, true otherwise.
        /// </summary>
        public async Task<bool> DeleteActivityLogsForContainerId(string containerId)
        {
            if (string.IsNullOrWhiteSpace(containerId))
                return false;

            try
            {
                using (var connection = OpenConnection())
                using (var transaction = connection.BeginTransaction())
                {
                    const string containerSql = "DELETE FROM ContainerEvents WHERE ContainerId = @containerId";
                    // The anonymous object's member name containerId binds @containerId.
                    await connection.ExecuteAsync(containerSql, new { containerId });

                    const string fileEventSql = "DELETE FROM FileEvents WHERE ContainerId = @containerId";
                    await connection.ExecuteAsync(fileEventSql, new { containerId });

                    transaction.Commit();

                    _log?.Debug($"Activity logs for container id {containerId} successfully deleted");

                    return true;
                }
            }
            catch (Exception ex)
            {
                _log?.Error($"Error while deleting activity logs for container id {containerId}", ex);
            }

            return false;
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// The two log handlers are async lambdas passed where the hub takes a callback, so a
        /// publisher does not wait for the insert to finish.
        /// </summary>
        private void SubscribeToMessages()
        {
            _messageHub.Subscribe<ActivityLogStateChanged>(ActivityLogStateChanged);
            _messageHub.Subscribe<CleanupActivityLog>(CleanupActivityLog);
            _messageHub.Subscribe<DeleteActivityLogForContainerId>(DeleteActivityLogForContainerId);
            _messageHub.Subscribe<ExportActivityLog>(ExportActivityLog);
            _messageHub.Subscribe<LogFileEvent>(async msg => await LogFileEvent(msg.ContainerId, msg.Type, msg.OldPath, msg.NewPath));
            _messageHub.Subscribe<LogContainerEvent>(async msg => await LogContainerEvent(msg.ContainerId, msg.Type, msg.Option));
            _messageHub.Subscribe<ResetActivityLogs>(ResetActivityLogs);
        }

        /// <summary>
        /// Takes effect for the next insert; the setting itself is not saved here.
        /// </summary>
        private void ActivityLogStateChanged(ActivityLogStateChanged msg)
        {
            _isEnabled = msg.Enabled;
        }

        /// <summary>
        /// Deletes every row whose ContainerId is not in the given list, so the list must hold all
        /// containers still in use. A null list does nothing. Runs synchronously on the publisher's
        /// thread.
        /// </summary>
        private void CleanupActivityLog(CleanupActivityLog msg)
        {
            if (msg.ExistingContainerIds == null)
                return;

            try
            {
                using (var connection = OpenConnection())
                using (var transaction = connection.BeginTransaction())
                {
                    // build dynamic query based on number of items
                    var statementParams = string.Join(", ", msg.ExistingContainerIds.Select((_, i) => $"@id{i}"));
                    var containerSql = $"DELETE FROM ContainerEvents WHERE ContainerId NOT IN ({statementParams})";
                    var fileEventSql = $"DELETE FROM FileEvents WHERE ContainerId NOT IN ({statementParams})";

                    // Bind parameters (string values) in a usable way
                    var parameters = new DynamicParameters();
                    // Indexing with [i] means ExistingContainerIds must be an indexable collection
                    // such as an array or list.
                    for (var i = 0; i < msg.ExistingContainerIds.Count(); i++)
                        parameters.Add($"@id{i}", msg.ExistingContainerIds[i]);

                    connection.Execute(containerSql, parameters);
                    connection.Execute(fileEventSql, parameters);

                    transaction.Commit();

                    _log?.Debug("Removed successfully events without existing container");
                }
            }
            catch (Exception ex)
            {
                _log?.Error("Error while removing logs without existing container", ex);
            }
        }

        /// <summary>
        /// Runs on the thread pool without being awaited; the bool result is dropped and errors are
        /// logged inside.
        /// </summary>
        private void DeleteActivityLogForContainerId(DeleteActivityLogForContainerId msg)
        {
            Task.Run(async () =>
            {
                await DeleteActivityLogsForContainerId(msg.ContainerId);
            });
        }

        /// <summary>
        /// Runs on the thread pool in this order: fetch the logs, stop with a message box if there
        /// are none, ask for a target file on the UI thread, remember its folder, write the text,
        /// then offer to open it.
        /// </summary>
        private void ExportActivityLog(ExportActivityLog msg)
        {
            Task.Run(async () =>
            {
                try
                {
                    var logEvents = await GetContainerLogsForContainerId(msg.ContainerId);

                    if (!logEvents.Any())
                    {
                        await _dialogService.ShowMessagebox(_translationService.GetTranslation("Solroto.Views.Dashboard.ContainerItem.ExportLog.Title"),
                            _translationService.GetTranslation("Solroto.Views.Dashboard.ContainerItem.ExportLog.Content"));
                        return;
                    }

                    // A missing or non-string setting falls back to the user's Personal folder.
                    var lastDirectory = _settingsService.Get("lastlogexportdirectory") as string ?? Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                    // Example: a translated prefix "ActivityLog" and a container "Work" give
                    // "ActivityLog_Work.txt".
                    var defaultFileName = _translationService.GetTranslation("Solroto.Views.Dashboard.ContainerItem.ExportLog.DefaultFileName") + "_" + msg.ContainerName + ".txt";
                    // A WPF dialog runs on the UI thread only, so it is asked for there.
                    var fileName = Application.Current.Dispatcher.Invoke(() => _dialogService.ShowSaveFileDialog(lastDirectory, defaultFileName, "Text | *.txt"));

                    // A blank name means the dialog was cancelled, so nothing is written.
                    if (!string.IsNullOrWhiteSpace(fileName))
                    {
                        _log?.Info($"Exporting log for safe '{msg.ContainerName}' to {fileName}");

                        // The folder is saved at once through App.Settings, so the next export
                        // starts there; the read above goes through _settingsService.
                        App.Settings.LastLogExportDirectory = Path.GetDirectoryName(fileName);
                        App.Settings.Save();

                        var sb = new StringBuilder();
                        // The header translation is a format string whose {0} receives the
                        // container name.
                        sb.AppendLine(string.Format(_translationService.GetTranslation("Solroto.Log.Header"), msg.ContainerName));
                        sb.AppendLine();
                        foreach (var log in logEvents.OrderBy(x => x.TimeStamp))
                            sb.AppendLine(log.ToString(_translationService));

                        // An existing file at that path is overwritten.
                        File.WriteAllText(fileName, sb.ToString());

                        if (await _dialogService.ShowMessagebox(_translationService.GetTranslation("Solroto.Views.Dashboard.ContainerItem.OpenLogFile.Title"),
                            _translationService.GetTranslation("Solroto.Views.Dashboard.ContainerItem.OpenLogFile.Content"), MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                        {
                            _log?.Info("Opening Log file");
                            // Opens the file with the program the shell associates with .txt;
                            // .NET starts it through the shell only when asked to.
                            Process.Start(new ProcessStartInfo(fileName) { UseShellExecute = true });
                        }
                    }
                }
                catch (Exception ex)
                {
                    _log?.Error($"Error while exporting logs for safe '{msg.ContainerName}' with id '{msg.ContainerId}'", ex);
                }
            });
        }

        /// <summary>
        /// Clears both tables in one transaction, whether or not logging is enabled.
        /// </summary>
        public void ResetActivityLogs(ResetActivityLogs msg)
        {
            try
            {
                using (var connection = OpenConnection())
                using (var transaction = connection.BeginTransaction())
                {
                    connection.Execute("DELETE FROM FileEvents");
                    connection.Execute("DELETE FROM ContainerEvents");

                    transaction.Commit();

                    _log?.Info("Activity logs successfully resetted");
                }
            }
            catch (Exception ex)
            {
                _log?.Error("Error while resetting activity logs", ex);
            }
        }

        /// <summary>
        /// Does nothing while logging is disabled. The timestamp comes from the injected provider,
        /// and Dapper passes the enum values as parameters.
        /// </summary>
        private async Task LogContainerEvent(string containerId, ContainerEventType type, ContainerEventOption option = ContainerEventOption.Default)
        {
            if (!_isEnabled)
                return;

            try
            {
                using (var connection = OpenConnection())
                using (var transaction = connection.BeginTransaction())
                {
                    const string sql = "INSERT INTO ContainerEvents (ContainerId, Type, Option, TimeStamp) VALUES (@containerId, @type, @option, @timeStamp)";
                    await connection.ExecuteAsync(sql, new
                    {
                        containerId = containerId,
                        type = type,
                        option = option,
                        timeStamp = _dateTimeProvider.Now()
                    });

                    transaction.Commit();

                    _log?.Debug("Container event log successfully created");
                }
            }
            catch (Exception ex)
            {
                _log?.Error("Error while creating container event log", ex);
            }
        }

        /// <summary>
        /// The watcher service passes newPath only for renames, so other file events store null
        /// there.
        /// </summary>
        private async Task LogFileEvent(string containerId, FileEventType type, string oldPath, string newPath = null)
        {
            if (!_isEnabled)
                return;

            try
            {
                using (var connection = OpenConnection())
                using (var transaction = connection.BeginTransaction())
                {
                    const string sql = "INSERT INTO FileEvents (ContainerId, OldPath, NewPath, Type, TimeStamp) VALUES (@containerId, @oldPath, @newPath, @type, @timeStamp)";
                    await connection.ExecuteAsync(sql, new
                    {
                        containerId = containerId,
                        oldPath = oldPath,
                        newPath = newPath,
                        type = type,
                        timeStamp = _dateTimeProvider.Now()
                    });

                    transaction.Commit();

                    _log?.Debug("File event log successfully created");
                }
            }
            catch (Exception ex)
            {
                _log?.Error("Error while creating file event log", ex);
            }
        }

        /// <summary>
        /// The caller owns the returned open connection and disposes it.
        /// </summary>
        private IDbConnection OpenConnection()
        {
            var connection = _dbConnectionFactory.Invoke(_dbConnectionString);
            connection.Open();
            return connection;
        }

        /// <summary>
        /// DbUp runs the scripts embedded in this assembly that its journal has not yet recorded.
        /// Returns false on a failed result or an exception, and both are logged as fatal.
        /// </summary>
        private bool CreateDatabaseFile()
        {
            try
            {
                var upgrader = DeployChanges.To.SqliteDatabase(_dbConnectionString)
                    .WithScriptsEmbeddedInAssembly(typeof(ActivityLogService).Assembly)
                    .Build();

                var result = upgrader.PerformUpgrade();

                if (result.Successful)
                {
                    _log?.Info("Database successfully migrated");
                    return true;
                }

                _log?.Fatal("Database could not be migrated", result.Error);
            }
            catch (Exception ex)
            {
                _log?.Fatal("Database could not be migrated", ex);
            }

            return false;
        }

        #endregion Private Methods
    }
}
