using System;
using System.Data;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Media;
using System.Windows.Threading;
using AbCommons.Helper;
using AbCommons.Models;
using AbLog;
using AbLog.Commons.Interfaces;
using Autofac;
using Easy.MessageHub;
using Microsoft.Data.Sqlite;
using MinoDor;
using Solroto.Controls.Wizard.Controllers;
using Solroto.Core;
using Solroto.Core.Commons.Providers.Interfaces;
using Solroto.Core.Commons.Storage.Interfaces;
using Solroto.Core.Models.Meta;
using Solroto.Model;
using Solroto.Model.Enums;
using Solroto.Mount.Commons.Interfaces;
using Solroto.Mount.Services.Vera;
using Solroto.Services.Dialogs;
using Solroto.Services.Dispatcher;
using Solroto.Services.Encryption;
using Solroto.Services.Interfaces.Dialogs;
using Solroto.Services.Interfaces.DispatcherService;
using Solroto.Services.Interfaces.Encryption;
using Solroto.Services.Interfaces.Settings;
using Solroto.Services.Interfaces.Solroto;
using Solroto.Services.Interfaces.Translation;
using Solroto.Services.Interfaces.VeraCrypt;
using Solroto.Services.Logs;
using Solroto.Services.MessageHub.Messages.Containers;
using Solroto.Services.MessageHub.Messages.Flow;
using Solroto.Services.MessageHub.Messages.Notifications;
using Solroto.Services.MessageHub.Messages.Views;
using Solroto.Services.Providers;
using Solroto.Services.Settings;
using Solroto.Services.Solroto;
using Solroto.Services.Translation;
using Solroto.Services.VeraCrypt;
using Solroto.View.Extensions;
using Solroto.View.Windows;
using Solroto.ViewModel.Base;
using Solroto.ViewModel.Interfaces;
using Solroto.ViewModel.ViewModels;
using Solroto.ViewModel.ViewModels.Container;
using Solroto.WindowEffects.BlurEffect;
using CancelEventArgs = System.ComponentModel.CancelEventArgs;
using Forms = System.Windows.Forms;

namespace Solroto
{
    public partial class App : AbstractApplication
    {
        private IContainer _container;
        private Forms.NotifyIcon _trayIcon;
        private DispatcherTimer _idleTimer;
        private bool _idleUnmountPublished;
        private bool _shuttingDown;

        /// <summary>
        /// The program's settings, loaded at start.
        /// </summary>
        public static AppSettings Settings { get; set; }

        [DllImport("user32.dll")]
        private static extern bool GetLastInputInfo(ref LastUserActivity lastUserActivity);

        protected override void OnStartup(StartupEventArgs e)
        {
            // The base start-up runs before anything below uses the application object.
            base.OnStartup(e);

            AppInformation = new AppInformation { AppName = "Solroto" };
            var appFolder = ApplicationPathHelper.GetApplicationLocalAppDataPath(AppInformation);
            // Save below always writes the file back, so after the first run it holds the default
            // safe path.
            Settings = AppSettings.Load(Path.Combine(appFolder, "settings.json"));
            if (string.IsNullOrWhiteSpace(Settings.DefaultSafePath))
            {
                Settings.DefaultSafePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), StringConstants.DefaultSafeDirectory);
                Directory.CreateDirectory(Settings.DefaultSafePath);
            }
            Settings.Save();

            // The log opens only after settings are loaded, so nothing from that step reaches it.
            var log = new FileLog(Path.Combine(appFolder, "solroto.log"));
            log.Info("Starting Solroto...");
            // BuildContainer registers the static AppInformation and Settings as instances, so
            // both must already be set here.
            _container = BuildContainer(log, appFolder);
            // From here on, XAML view-model lookups resolve through the container. No view may be
            // created before this line.
            ViewModelLocatorExtension.InitResolver(type => _container.Resolve(type));

            var messageHub = _container.Resolve<IMessageHub>();
            // Hub handlers can run on other threads, so window and shutdown work is marshalled to
            // the UI thread with Invoke.
            messageHub.Subscribe<CloseApplication>(msg =>
            {
                log.Info($"Closing: {msg.Reason}");
                Dispatcher.Invoke(ShutdownApplication);
            });
            messageHub.Subscribe<ShowApplication>(_ => Dispatcher.Invoke(() =>
            {
                MainWindow.Show();
                MainWindow.WindowState = WindowState.Normal;
                MainWindow.Activate();
            }));

            var veraCryptMetaService = _container.Resolve<IVeraCryptMetaService>();
            var foundVersion = 0;
            // A mismatch only publishes a notification; start-up continues either way.
            if (!veraCryptMetaService.DoesVersionMatch(ref foundVersion))
                messageHub.Publish(new InvalidVeraCryptVersionNotification
                {
                    NeededVersionPlaintext = veraCryptMetaService.VeraCryptVersionPlainText,
                    InstalledVersion = foundVersion
                });

            _container.Resolve<IDashboardViewModel>().CleanupActivityLog();

            var mainWindow = new MainWindow();
            MainWindow = mainWindow;
            // SourceInitialized is the first point at which the window has a native handle.
            // Opacity 200 becomes alpha 0xC8.
            mainWindow.SourceInitialized += (_, _) => new WindowBlurEffect().SetBlur(mainWindow, Colors.White, 200);
            mainWindow.Closing += MainWindow_Closing;
            mainWindow.Show();

            ShowTrayIcon(_container.Resolve<TrayIconViewModel>());
            StartIdleCheck(messageHub);
        }

        protected override void OnExit(ExitEventArgs e)
        {
            // The timer stops first so no tick publishes while services are torn down. Disposing
            // the tray icon removes it from the notification area.
            _idleTimer?.Stop();
            _trayIcon?.Dispose();
            _container?.Dispose();
            base.OnExit(e);
        }

        private static IContainer BuildContainer(IAbLog log, string appFolder)
        {
            var builder = new ContainerBuilder();

            builder.RegisterInstance(AppInformation).AsSelf();
            builder.RegisterInstance(Settings).AsSelf();
            builder.RegisterInstance(log).As<IAbLog>();
            // One hub for the whole process, so publishers and subscribers resolved anywhere reach
            // each other.
            builder.RegisterType<MessageHub>().As<IMessageHub>().SingleInstance();
            builder.RegisterType<SettingsService>().As<ISettingsService>().SingleInstance();
            builder.RegisterType<TranslationService>().As<ITranslationService>().SingleInstance();
            builder.RegisterType<TrialService>().As<ITrialService>().SingleInstance();
            builder.RegisterType<VeraCryptMetaService>().As<IVeraCryptMetaService>().SingleInstance();
            builder.RegisterType<SolrotoDateTimeProvider>().As<IDateTimeProvider>().SingleInstance();
            builder.RegisterType<DispatcherService>().As<IDispatcherService>().SingleInstance();
            // AutoActivate builds it when the container is built, even if nothing ever resolves
            // it.
            builder.RegisterType<SolrotoDialogService>().As<IDialogService>().SingleInstance().AutoActivate();
            builder.RegisterType<PasswordMemoryProtectionService>().As<IPasswordMemoryProtectionService>().SingleInstance();
            builder.RegisterType<PasswordDataStorageService>().As<IPasswordDataStorageService>().SingleInstance();
            // Registered through a lambda because the constructor needs the file path.
            // SingleInstance keeps a single in-memory set for all users.
            builder.Register(_ => new SolrotoMetaRepository(Path.Combine(appFolder, StringConstants.CbxContainersFileName), log))
                .As<IRepository<SolrotoMeta>>().SingleInstance();
            builder.RegisterType<VeraMountPointService>().As<IMountPointService>().SingleInstance();
            // Each call creates a new, unopened connection; disposing it is up to the caller.
            builder.RegisterInstance<Func<string, IDbConnection>>(connectionString => new SqliteConnection(connectionString));
            // Registered only as IStartable, so Autofac starts it when the container is built and
            // it cannot be resolved by its own type.
            builder.RegisterType<ActivityLogService>().As<IStartable>().SingleInstance();
            builder.RegisterType<ContainerFileWatcherService>().AsSelf().SingleInstance().AutoActivate();
            builder.RegisterType<TransitionController>().AsSelf().SingleInstance().AutoActivate();

            // Every view model but the per-safe ContainerViewModel, which the dashboard creates.
            builder.RegisterAssemblyTypes(typeof(App).Assembly)
                .Where(t => t.IsSubclassOf(typeof(SolrotoBaseViewModel)) && !t.IsAbstract && t != typeof(ContainerViewModel))
                .AsSelf().AsImplementedInterfaces().SingleInstance().AutoActivate();

            return builder.Build();
        }

        /// <summary>
        /// Closing to the tray hides the window; else the user may close the open safes first.
        /// </summary>
        private async void MainWindow_Closing(object sender, CancelEventArgs e)
        {
            // Set by ShutdownApplication and the tray Exit item, so the window is then allowed to
            // close.
            if (_shuttingDown)
                return;

            // Cancel must be set before the first await, because the Closing event has already
            // returned by the time the await resumes.
            e.Cancel = true;
            if (Settings.CloseToTray)
            {
                MainWindow.Hide();
                return;
            }

            // The handler is async void, so an exception from RequestClose surfaces on the
            // dispatcher and shutdown does not follow.
            await _container.Resolve<IDashboardViewModel>().RequestClose();
            ShutdownApplication();
        }

        /// <summary>
        /// Shutting down closes the main window, which must then close and nothing more.
        /// </summary>
        private void ShutdownApplication()
        {
            // Set before Shutdown; if it were set after, the Closing handler would cancel the
            // close again.
            _shuttingDown = true;
            Shutdown();
        }

        private void ShowTrayIcon(TrayIconViewModel trayIconViewModel)
        {
            var menu = new Forms.ContextMenuStrip();
            menu.Items.Add("Show", null, (_, _) => trayIconViewModel.ShowApplicationCommand.Execute(null));
            menu.Items.Add("Exit", null, (_, _) =>
            {
                // Set before the command runs, so a close it triggers is neither cancelled nor
                // sent to the tray.
                _shuttingDown = true;
                trayIconViewModel.ExitApplicationCommand.Execute(null);
            });

            _trayIcon = new Forms.NotifyIcon
            {
                Icon = System.Drawing.SystemIcons.Application,
                Text = trayIconViewModel.ApplicationName,
                ContextMenuStrip = menu,
                Visible = true
            };
            // Double-clicking the icon does the same as the Show menu item.
            _trayIcon.DoubleClick += (_, _) => trayIconViewModel.ShowApplicationCommand.Execute(null);
        }

        /// <summary>
        /// Asks every minute how long the user has been idle, and asks once per idle spell for the
        /// safes to be closed when that passes the minutes set.
        /// </summary>
        private void StartIdleCheck(IMessageHub messageHub)
        {
            // Checked once a minute, so unmounting can come up to a minute after the limit passes.
            _idleTimer = new DispatcherTimer { Interval = TimeSpan.FromMinutes(1) };
            _idleTimer.Tick += (_, _) =>
            {
                // GetLastInputInfo requires the structure size to be filled in before the call, or
                // it fails.
                var lastUserActivity = new LastUserActivity { StructureSize = (uint)Marshal.SizeOf<LastUserActivity>() };
                // A failed call skips this tick and leaves the published flag as it was.
                if (!GetLastInputInfo(ref lastUserActivity))
                    return;

                // Environment.TickCount is a signed int and goes negative after about 24.9 days.
                // The cast puts it in the same unsigned range as the DWORD tick count
                // GetLastInputInfo reports.
                var idleMilliseconds = (uint)Environment.TickCount - lastUserActivity.LastInputTickCount;
                // The minutes are widened to ulong before multiplying, so a large setting cannot
                // overflow. Example: 15 minutes gives 900000 ms.
                var idle = idleMilliseconds >= (ulong)Settings.UnmountAfterMinutes * 60000;
                if (idle && Settings.IsEnableUnmountAfterMinutes && !_idleUnmountPublished)
                    messageHub.Publish(new UnmountAllContainers(ContainerEventOption.UnmountByInactivity));
                // This tracks idle state, not whether a message was sent. It resets on the first
                // tick after input, so the next idle spell publishes again. It also goes true
                // while the feature is off, so turning it on during an idle spell waits for the
                // next one.
                _idleUnmountPublished = idle;
            };
            _idleTimer.Start();
        }
    }
}
