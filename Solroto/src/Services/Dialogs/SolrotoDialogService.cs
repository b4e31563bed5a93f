using AbDefault.Model.TrialScreen;
using AbDefault.View.Controls.TrialScreen;
using AbGui.Controls.Dialogs.AbMessageBox;
using AbGui.Controls.Dialogs.AbMessageBox.Enums;
using AbGui.Controls.Dialogs.AbMessageBox.View;
using AbLog.Commons.Interfaces;
using Solroto.Services.Base;
using Solroto.Services.Interfaces.Dialogs;
using Solroto.Services.Interfaces.Encryption;
using Solroto.Services.Interfaces.Solroto;
using Solroto.Services.Interfaces.Translation;
using Solroto.Services.MessageHub.Messages.Views;
using Solroto.Services.MessageHub.Messages.Views.PasswordView;
using Easy.MessageHub;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Solroto.Backend.Commons.Models;
using Solroto.Container.Commons.Interfaces;
using Solroto.Core.Models.Meta;
using Microsoft.Win32;

namespace Solroto.Services.Dialogs
{
    /// <summary>
    /// SolrotoDialogService
    /// </summary>
    /// <seealso cref="Solroto.Services.Base.SolrotoBaseService" />
    /// <seealso cref="Solroto.Services.Interfaces.Dialogs.IDialogService" />
    public class SolrotoDialogService : SolrotoBaseService, IDialogService
    {
        /// <summary>
        /// The message hub
        /// </summary>
        private readonly IMessageHub _messageHub;

        /// <summary>
        /// The trial service
        /// </summary>
        private readonly ITrialService _trialService;

        /// <summary>
        /// The translation service
        /// </summary>
        private readonly ITranslationService _translationService;

        /// <summary>
        /// The password memory protection service
        /// </summary>
        private readonly IPasswordMemoryProtectionService _passwordMemoryProtectionService;

        /// <summary>
        /// Occurs when [password got entered].
        /// </summary>
        private event Action<PasswordEntered> PasswordGotEntered = (obj) => { };

        /// <summary>
        /// Initializes a new instance of the <see cref="SolrotoDialogService"/> class.
        /// </summary>
        /// <param name="logger">The logger.</param>
        /// <param name="messageHub">The message hub.</param>
        /// <param name="trialService">The trial service.</param>
        /// <param name="translationService">The translation service.</param>
		/// <param name="passwordMemoryProtectionService">The password memory protection service.</param>
		public SolrotoDialogService(IAbLog logger, IMessageHub messageHub, ITrialService trialService, ITranslationService translationService, IPasswordMemoryProtectionService passwordMemoryProtectionService) : base(logger)
        {
            _messageHub = messageHub;
            _trialService = trialService;
            _translationService = translationService;
            _passwordMemoryProtectionService = passwordMemoryProtectionService;

            // The subscription lives as long as the message hub and is never disposed. It feeds
            // the private event that the awaiting mount dialog listens on.
            _messageHub.Subscribe<PasswordEntered>(PasswordEntered);
        }

        /// <summary>
        /// Passwords the got entered.
        /// </summary>
        /// <param name="obj">The object.</param>
        private void PasswordEntered(PasswordEntered obj)
        {
            // The event starts with an empty handler, so raising it is safe when nothing else has
            // subscribed.
            PasswordGotEntered(obj);
        }

        /// <summary>
        /// Shows the mount dialog.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <param name="solrotoMeta">The solroto meta.</param>
        /// <param name="solrotoContainer">The solroto container.</param>
		/// <param name="mountPassword">The mount password.</param>
		/// <param name="backendMeta">The backend meta.</param>
		/// <param name="callback">The callback.</param>
		public void ShowMountDialog(Guid id, SolrotoMeta solrotoMeta, ISolrotoContainer solrotoContainer, System.Security.SecureString mountPassword, BackendMeta backendMeta, Action<SolrotoMeta> callback)
        {
            ShowMountView mountView = new ShowMountView()
            {
                SolrotoContainer = solrotoContainer,
                SolrotoPassword = mountPassword,
                SolrotoMeta = solrotoMeta,
                Id = id,
                BackendMeta = backendMeta,
                OnMountingFinishedCallback = callback
            };

            // Fire-and-forget: the mount view is shown by whoever handles ShowMountView, and the
            // result arrives only through the callback.
            this._messageHub.Publish(mountView);
        }

        /// <summary>
        /// Shows the mount dialog.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <param name="solrotoMeta">The solroto meta.</param>
        /// <param name="solrotoContainer">The solroto container.</param>
		/// <param name="mountPassword">The mount password.</param>
		/// <param name="backendMeta">The backend meta.</param>
		public async Task ShowMountDialog(Guid id, SolrotoMeta solrotoMeta, ISolrotoContainer solrotoContainer, System.Security.SecureString mountPassword, BackendMeta backendMeta)
        {
            ShowMountView mountView = new ShowMountView()
            {
                SolrotoContainer = solrotoContainer,
                SolrotoPassword = mountPassword,
                SolrotoMeta = solrotoMeta,
                BackendMeta = backendMeta,
                Id = id,
                OnMountingFinishedCallback = mountedMeta => { _log?.Info($"Finished mounting container: {mountedMeta.ContainerMeta?.DisplayName}"); }
            };

            TaskCompletionSource<bool> tcs = new TaskCompletionSource<bool>();

            // Completes the task with false when the dialog returns no password data, and with
            // true otherwise.
            Action<PasswordEntered> passwordEnteredAction = new Action<PasswordEntered>(obj =>
            {
                if (obj == null || obj.PasswordData == null)
                    tcs.TrySetResult(false);
                else
                    tcs.TrySetResult(true);
            });
            // The handler is attached before publishing so that a PasswordEntered raised
            // synchronously by the view cannot be missed.
            PasswordGotEntered += passwordEnteredAction;
            this._messageHub.Publish(mountView);
            // Waits until some PasswordEntered message arrives. Any such message completes the
            // wait, not only one for this id.
            await tcs.Task;
            // Detaching afterwards keeps later password entries away; one that comes before is
            // ignored by the completed task.
            PasswordGotEntered -= passwordEnteredAction;
        }

        /// <summary>
        /// Shows the save file dialog.
        /// </summary>
        /// <param name="customSafesPath">The custom safes path.</param>
        /// <param name="defaultFileName">Default name of the file.</param>
        /// <param name="filter">The filter.</param>
        /// <returns></returns>
        public string ShowSaveFileDialog(string customSafesPath, string defaultFileName, string filter)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog
            {
                AddExtension = true,
                DefaultExt = ".safe",
                Filter = filter,
                FileName = defaultFileName ?? String.Empty,
            };

            if (!String.IsNullOrWhiteSpace(customSafesPath) && Directory.Exists(customSafesPath))
            {
                saveFileDialog.CustomPlaces.Add(new FileDialogCustomPlace(customSafesPath));
                // InitialDirectory is reset to null before being assigned again.
                saveFileDialog.InitialDirectory = null;
                saveFileDialog.InitialDirectory = customSafesPath;
            }

            _log?.Info($"Showing Save File dialog for '{saveFileDialog.FileName}' in {saveFileDialog.InitialDirectory} ...");
            // ShowDialog is modal and must run on the UI thread.
            bool? result = saveFileDialog.ShowDialog();
            // A cancelled dialog yields an empty string, never null.
            if (result.Value)
            {
                return saveFileDialog.FileName;
            }
            return "";
        }


        /// <summary>
        /// Finds the abmessage box panels.
        /// </summary>
        /// <param name="parent">The parent.</param>
        /// <param name="result">The result.</param>
        /// <param name="level">The level.</param>
        internal static void FindAbMessageBoxPanels(DependencyObject parent, ref List<AbMessageBoxPanel> result, int level = 0)
        {
            if (parent == null)
            {
                return;
            }

            // Recursion stops at a found panel, so panels nested inside another panel are not
            // collected.
            if (parent is AbMessageBoxPanel panel)
            {
                result.Add(panel);
                return;
            }

            if (parent is FrameworkElement frameworkElement)
            {
                // Applying the template first makes templated children visible in the visual tree.
                // Without it, panels in controls that have not been rendered yet would be missed.
                frameworkElement.ApplyTemplate();
            }
            int childrenCount = VisualTreeHelper.GetChildrenCount(parent);
            for (int index = 0; index < childrenCount; index++)
            {
                // Depth-first search. level is passed along but does not limit the recursion
                // depth.
                FindAbMessageBoxPanels(VisualTreeHelper.GetChild(parent, index), ref result, level + 1);
            }
        }

        /// <summary>
        /// Shows the messagebox.
        /// </summary>
        /// <param name="title">The title.</param>
        /// <param name="text">The text.</param>
        /// <param name="messageBoxButton">The message box button.</param>
		/// <param name="customOKText">The custom OK text.</param>
        /// <returns></returns>
        public async Task<MessageBoxResult> ShowMessagebox(string title, string text, MessageBoxButton messageBoxButton = MessageBoxButton.OK, string customOKText = null)
        {
            _log?.Info($"[{title}] {text}");
            MessageBoxResult result = await AbMessageBox.ShowInternalAsync(text,
                                                                            title, messageBoxButton,
                                                                            AbMessageBoxImage.Info,
                                                                            customOKText,
                                                                            null, null, null);

            // The user's choice is logged only when there was something to choose; an OK-only box
            // has a single possible result.
            if (messageBoxButton != MessageBoxButton.OK)
                _log?.Info($"User reacted: {result}");

            return result;
        }

        /// <summary>
        /// Shows the messagebox.
        /// </summary>
        /// <param name="title">The title.</param>
        /// <param name="text">The text.</param>
        /// <param name="messageBoxButton">The message box button.</param>
        /// <param name="messageBoxImage">The message box image.</param>
        /// <param name="customOKText">The custom OK text.</param>
        /// <returns></returns>
        public async Task<MessageBoxResult> ShowMessagebox(string title, string text, MessageBoxButton messageBoxButton, AbMessageBoxImage messageBoxImage, string customOKText = null)
        {
            _log?.Info($"[{title}] {text}");
            MessageBoxResult result = await AbMessageBox.ShowInternalAsync(text, title, messageBoxButton, messageBoxImage, customOKText, null, null, null);
            if (messageBoxButton != MessageBoxButton.OK)
                _log?.Info($"User reacted: {result}");

            return result;
        }

        /// <summary>
        /// Shows the messagebox dialog.
        /// </summary>
        /// <param name="title">The title.</param>
        /// <param name="text">The text.</param>
        /// <param name="messageBoxButton">The message box button.</param>
        /// <param name="messageBoxImage">The message box image.</param>
        /// <param name="okText">The ok text.</param>
        /// <param name="cancelText">The cancel text.</param>
        /// <param name="yesText">The yes text.</param>
        /// <param name="noText">The no text.</param>
        /// <returns></returns>
        public MessageBoxResult ShowMessageboxDialog(string title, string text, MessageBoxButton messageBoxButton, AbMessageBoxImage messageBoxImage, string okText = null, string cancelText = null, string yesText = null, string noText = null)
        {
            _log?.Info($"[{title}] {text}");
            // Synchronous variant that blocks until the user closes the box, unlike the async
            // ShowMessagebox overloads.
            MessageBoxResult result = AbMessageBox.ShowDialog(text, title, messageBoxButton, messageBoxImage, okText, cancelText, yesText, noText);
            if (messageBoxButton != MessageBoxButton.OK)
                _log?.Info($"User reacted: {result}");
            return result;
        }


        /// <summary>
        /// Shows the status messagebox.
        /// </summary>
        /// <param name="title">The title.</param>
        /// <param name="text">The text.</param>
        /// <param name="messageBoxButton">The message box button.</param>
        /// <param name="customOKText">The custom OK text.</param>
        /// <param name="panelName">Name of the panel.</param>
        /// <returns></returns>
        public async Task<MessageBoxResult> ShowStatusMessagebox(string title, string text, MessageBoxButton messageBoxButton, string customOKText = null, string panelName = null)
        {
            // search for places to show the msgbox
            var results = new List<AbMessageBoxPanel>();

            // Throws if Application.Current is null. The panels collected here are not passed to
            // the message box call below.
            FindAbMessageBoxPanels(Application.Current.MainWindow, ref results, 0);

            _log?.Info($"[{title}] {text}");
            // panelName selects where the status box is shown; null leaves the choice to
            // AbMessageBox.
            MessageBoxResult result = await AbMessageBox.ShowInternalAsync(text, title, messageBoxButton, AbMessageBoxImage.Info, customOKText, null, null, null, false, panelName);
            if (messageBoxButton != MessageBoxButton.OK)
                _log?.Info($"User reacted: {result}");

            return result;
        }

        /// <summary>
        /// Shows the open file dialog.
        /// </summary>
        /// <param name="customSafesPath">The custom safes path.</param>
        /// <param name="filter">The filter.</param>
        /// <returns></returns>
        public string ShowOpenFileDialog(string customSafesPath, string filter)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog
            {
                AddExtension = true,
                DefaultExt = ".safe",
                Filter = filter,
            };

            if (!String.IsNullOrWhiteSpace(customSafesPath) && Directory.Exists(customSafesPath))
            {
                openFileDialog.CustomPlaces.Add(new FileDialogCustomPlace(customSafesPath));
                openFileDialog.InitialDirectory = null;
                // Same InitialDirectory reset as in the save dialog.
                openFileDialog.InitialDirectory = customSafesPath;
            }

            _log?.Info($"Showing Open File dialog in {openFileDialog.InitialDirectory} ...");
            bool? result = openFileDialog.ShowDialog();
            if (result.Value)
            {
                return openFileDialog.FileName;
            }
            // A cancelled dialog yields an empty string, never null.
            return "";
        }

        /// <summary>
        /// Shows the custom messagbox.
        /// </summary>
        /// <param name="customMessageBoxContent">Content of the custom message box.</param>
        /// <param name="caption">The caption.</param>
		/// <param name="buttons">MessageBox buttons enum.</param>
        /// <returns></returns>
        public async Task<MessageBoxResult> ShowCustomMessagbox(UserControl customMessageBoxContent, string caption, MessageBoxButton buttons = MessageBoxButton.OK)
        {
            _log?.Info($"[{caption}] {{{customMessageBoxContent?.GetType()}}}");
            // The last argument marks the content as custom user-control content rather than text.
            MessageBoxResult result = await AbMessageBox.ShowInternalAsync(customMessageBoxContent, caption, buttons, null, null, null, null, false, null, true);

            if (buttons != MessageBoxButton.OK)
                _log?.Info($"User reacted: {result}");

            return result;
        }


        /// <summary>
        /// Launches the explorer window.
        /// </summary>
        /// <param name="mountPoint">The database mount point.</param>
        public void LaunchExplorerWindow(string mountPoint)
        {
            if (!string.IsNullOrEmpty(mountPoint))
            {
                try
                {
                    // A single character is treated as a drive letter. For example, "E" becomes
                    // "E:\" before Explorer is started.
                    if (mountPoint.Length == 1)
                        mountPoint += ":\\";

                    _log?.Info($"Opening Explorer at: {mountPoint} ...");
                    // Explorer is started from the Windows directory by full path rather than by
                    // name lookup. Failures are only logged and never reach the caller.
                    Process.Start(System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Windows), "explorer.exe"), mountPoint);
                }
                catch (Exception ex)
                {
                    _log?.Error($"Unable to launch Explorer at directory {mountPoint}", ex);
                }
            }
        }

        /// <summary>
        /// Shows the locked feature message.
        /// </summary>
        public void ShowLockedFeatureMessage()
        {
            TrialScreenParameter trialScreenParameters = _trialService.GetTrialScreenParameter();
            // Centred on its owner, which is only set below when a main window exists.
            trialScreenParameters.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            TrialFunctionLimitationScreenWindow trialFunctionLimitationScreenWindow = new TrialFunctionLimitationScreenWindow(trialScreenParameters, null);

            if (Application.Current?.MainWindow != null)
                trialFunctionLimitationScreenWindow.Owner = Application.Current.MainWindow;

            _log?.Info("Showing locked features message...");
            // Modal; this blocks the caller until the trial notice is closed.
            trialFunctionLimitationScreenWindow.ShowDialog();
        }
    }
}
