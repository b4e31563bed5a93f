/*
 * Gives callers file pickers, the mount dialog, message boxes and explorer windows without
 * creating WPF windows themselves. Most message boxes are awaitable and yield a MessageBoxResult.
 * ShowMessageboxDialog returns its result directly.
 */
using AbGui.Controls.Dialogs.AbMessageBox.Enums;
using Solroto.Backend.Commons.Models;
using Solroto.Container.Commons.Interfaces;
using Solroto.Core.Models.Meta;
using System;
using System.Security;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace Solroto.Services.Interfaces.Dialogs
{
	public interface IDialogService
	{
		/// <summary>
		/// Returns the chosen file path as a string.
		/// </summary>
		string ShowSaveFileDialog(string customSafesPath, string defaultFileName, string filter);

		string ShowOpenFileDialog(string customSafesPath, string filter);

		/// <summary>
		/// Awaitable form; the overload below reports the resulting SolrotoMeta through a callback
		/// instead.
		/// </summary>
		Task ShowMountDialog(Guid id, SolrotoMeta solrotoMeta, ISolrotoContainer solrotoContainer, SecureString mountPassword, BackendMeta backendMeta);

		/// <summary>
		/// Callback form of the mount dialog; the callback receives the resulting SolrotoMeta.
		/// </summary>
		void ShowMountDialog(Guid id, SolrotoMeta solrotoMeta, ISolrotoContainer solrotoContainer, SecureString mountPassword, BackendMeta backendMeta, Action<SolrotoMeta> callback);

		Task<MessageBoxResult> ShowStatusMessagebox(string title, string text, MessageBoxButton messageBoxButton, string customOKText = null, string panelName = null);

		Task<MessageBoxResult> ShowMessagebox(string title, string text, MessageBoxButton messageBoxButton = MessageBoxButton.OK, string customOKText = null);

		Task<MessageBoxResult> ShowMessagebox(string title, string text, MessageBoxButton messageBoxButton, AbMessageBoxImage messageBoxImage, string customOKText = null);

		/// <summary>
		/// Synchronous form that also lets the caller replace the text of each button.
		/// </summary>
		MessageBoxResult ShowMessageboxDialog(string title, string text, MessageBoxButton messageBoxButton, AbMessageBoxImage messageBoxImage, string okText = null, string cancelText = null, string yesText = null, string noText = null);

		/// <summary>
		/// Shows any UserControl as the message body under the given caption.
		/// </summary>
		Task<MessageBoxResult> ShowCustomMessagbox(UserControl customMessageBoxContent, string caption, MessageBoxButton buttons = MessageBoxButton.OK);

		void LaunchExplorerWindow(string mountPoint);

		void ShowLockedFeatureMessage();
	}
}
