using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Input;
using AbCommons.Commands;
using AbLog.Commons.Interfaces;
using Easy.MessageHub;
using Solroto.Model;
using Solroto.Services.Interfaces.Dialogs;
using Solroto.Services.Interfaces.Translation;
using Solroto.Services.MessageHub.Messages.Containers;
using Solroto.Services.MessageHub.Messages.Views;
using Solroto.ViewModel.Base;
using Solroto.ViewModel.Interfaces;

namespace Solroto.ViewModel.ViewModels
{
    /// <summary>
    /// The settings panel over the program's settings (App.Settings, handed in at start), which are
    /// saved on each change.
    /// </summary>
    public class SettingsViewModel : SolrotoBaseViewModel, ISolrotoSettingsViewModel
    {
        private readonly AppSettings _settings;
        private readonly IDialogService _dialogService;
        private readonly ITranslationService _translationService;

        public SettingsViewModel(IAbLog logger, IMessageHub messageHub, AppSettings settings, IDialogService dialogService, ITranslationService translationService)
            : base(logger, messageHub)
        {
            _settings = settings;
            _dialogService = dialogService;
            _translationService = translationService;

            // Each label uses the translation as a format string, with the minutes as its
            // argument, for example 15.
            IdleOptions = new[] { 5, 10, 15, 30, 60 }
                .Select(minutes => new IdleOption(minutes, string.Format(_translationService.GetTranslation("Solroto.Views.Settings.Minutes"), minutes)))
                .ToList();

            CloseSettingsViewCommand = new RelayCommand(_ =>
            {
                _log?.Info("[CMD] Closing settings...");
                _ = Publish(new HideSettingsView());
            });
            ResetActivityLogsCommand = new RelayCommand(_ => ResetActivityLogs());
        }

        public ICommand CloseSettingsViewCommand { get; set; }

        public ICommand ResetActivityLogsCommand { get; }

        public List<IdleOption> IdleOptions { get; }

        public bool ShowExplorer
        {
            get => _settings.ShowExplorer;
            set => Change(() => _settings.ShowExplorer = value);
        }

        public bool CloseToTray
        {
            get => _settings.CloseToTray;
            set => Change(() => _settings.CloseToTray = value);
        }

        public bool EnableActivityLogs
        {
            get => _settings.EnableActivityLogs;
            set
            {
                Change(() => _settings.EnableActivityLogs = value);
                // This is sent after the setting is saved, on every set, even when the value is
                // unchanged.
                _ = Publish(new ActivityLogStateChanged(value));
            }
        }

        public bool IsEnableUnmountAfterMinutes
        {
            get => _settings.IsEnableUnmountAfterMinutes;
            set => Change(() => _settings.IsEnableUnmountAfterMinutes = value);
        }

        public int UnmountAfterMinutes
        {
            get => _settings.UnmountAfterMinutes;
            set => Change(() => _settings.UnmountAfterMinutes = value);
        }

        public string DefaultSafePath
        {
            get => _settings.DefaultSafePath;
            set => Change(() => _settings.DefaultSafePath = value);
        }

        /// <summary>
        /// CallerMemberName supplies the name of the calling setter, for example "CloseToTray",
        /// which is used for the log and for PropertyChanged, so call this only from a property
        /// setter. No value is compared, so each set writes the whole file.
        /// </summary>
        private void Change(Action change, [CallerMemberName] string propertyName = null)
        {
            change();
            // If Save throws, the new value stays in memory and no change is raised.
            _settings.Save();
            _log?.Info($"Setting '{propertyName}' changed.");
            InvokePropertyChanged(propertyName);
        }

        /// <summary>
        /// This is async void, so an exception from the dialog reaches no caller. Only a Yes answer
        /// resets the logs.
        /// </summary>
        private async void ResetActivityLogs()
        {
            _log?.Info("[CMD] Resetting activity logs...");
            if (await _dialogService.ShowMessagebox(_translationService.GetTranslation("Solroto.Views.Settings.ResetActivityLogs.Title"),
                    _translationService.GetTranslation("Solroto.Views.Settings.ResetActivityLogs.Content"), MessageBoxButton.YesNo) == MessageBoxResult.Yes)
            {
                _ = Publish(new ResetActivityLogs());
            }
        }
    }
}
