/*
 * Tests ChangePasswordViewModel without a window: opening, cancelling, and validation of the three
 * password fields. Open builds the view model on a MessageHub with a translation that returns each
 * key, counts OnClearInput calls and publishes ShowPasswordChangeView as the edit view does.
 * Validation is read through GetErrors after a dummy property is set. It starts only after the
 * private _validateFields flag is set by reflection.
 */
using System;
using System.Linq;
using System.Reflection;
using AbLanguage.Model;
using Easy.MessageHub;
using Solroto.Core.Models.Meta;
using Solroto.Services.Interfaces.Translation;
using Solroto.Services.MessageHub.Messages.Views;
using Solroto.ViewModel.Interfaces;
using Solroto.ViewModel.ViewModels;
using Xunit;

namespace Solroto.Tests
{
    public class ChangePasswordTests
    {
        /// <summary>
        /// Common prefix of the view's translation keys; with KeyTranslation the expected texts are
        /// these keys themselves.
        /// </summary>
        private const string KEYS = "Solroto.Views.ChangePasswordView.";

        // Gives each key back, so a test sees which text was chosen.
        private sealed class KeyTranslation : ITranslationService
        {
            public string GetTranslation(string key) => key;

            /// <summary>
            /// Handlers added here are dropped and the event is never raised, so no language change
            /// can reach the view model.
            /// </summary>
            public event Action<LanguageMeta> LanguageChanged { add { } remove { } }
        }

        // Opened as the edit view opens it, with the handler the view adds on OnClearInput. No
        // dispatcher: nothing tested here starts the change task.
        private static (ChangePasswordViewModel ViewModel, MessageHub Hub, Func<int> Cleared) Open()
        {
            var hub = new MessageHub();
            var viewModel = new ChangePasswordViewModel(null, hub, null, null, new KeyTranslation());
            var cleared = 0;
            // The handler is added before the show message is published, so the clearing caused by
            // opening is counted.
            viewModel.OnClearInput += () => cleared++;
            hub.Publish(new ShowPasswordChangeView { SolrotoMeta = new SolrotoMeta() });
            return (viewModel, hub, () => cleared);
        }

        /// <summary>
        /// Errors are cast to strings so that arrays of translation keys can be compared.
        /// </summary>
        private static string[] Errors(ChangePasswordViewModel viewModel, string property) =>
            viewModel.GetErrors(property).Cast<string>().ToArray();

        [Fact]
        public void OpeningClearsTheInputAndCancelHidesTheDialog()
        {
            var (viewModel, hub, cleared) = Open();
            var hidden = 0;
            hub.Subscribe<HidePasswordChangeView>(_ => hidden++);

            // Opening clears the input once and shows the change sub view, with cancel and action
            // both allowed.
            Assert.Equal(1, cleared());
            Assert.Equal(ChangePasswordViewModel.CHANGE_PASSWORD_VIEW, viewModel.SelectedChangePasswordSubView);
            Assert.True(viewModel.CanCancel && viewModel.CanPerformAction);
            Assert.Equal(KEYS + "Buttons.Cancel", viewModel.CloseDialogText);

            viewModel.CancelCommand.Execute(null);

            Assert.Equal(1, hidden);
            // Cancel hides the dialog through one HidePasswordChangeView message and clears the
            // input a second time.
            Assert.Equal(2, cleared());
        }

        [Fact]
        public void EmptyOrUnequalPasswordsAreErrorsOnceChangeIsPressed()
        {
            var (viewModel, hub, _) = Open();
            // Before Change is pressed, typing gives no errors.
            viewModel.RepeatedPasswordDummy = "typed";
            Assert.False(viewModel.HasErrors);

            // ChangePassword turns this on first; the method itself cannot run here (it builds a
            // container out of ContainerMeta, whose WPF Color does not load on Linux).
            typeof(ChangePasswordViewModel).GetField("_validateFields", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(viewModel, true);
            // Setting the dummies runs validation; no passwords have been given yet, so old and
            // repeated report an empty password.
            viewModel.OldPasswordDummy = viewModel.NewPasswordDummy = viewModel.RepeatedPasswordDummy = "pressed";

            Assert.True(viewModel.HasErrors);
            Assert.Equal(new[] { KEYS + "Validation.EmptyPassword" }, Errors(viewModel, nameof(viewModel.OldPasswordDummy)));
            Assert.Equal(new[] { KEYS + "Validation.EmptyPassword" }, Errors(viewModel, nameof(viewModel.RepeatedPasswordDummy)));

            // Old, new and retyped passwords are given, with the retyped "neu" differing from
            // "new"; the dummies are set again so validation runs once more.
            viewModel.PasswordChanged(TestFolder.Secure("old"), PasswordType.OldPassword);
            viewModel.PasswordChanged(TestFolder.Secure("new"), PasswordType.NewPassword);
            viewModel.PasswordChanged(TestFolder.Secure("neu"), PasswordType.ReTypedPassword);
            viewModel.OldPasswordDummy = viewModel.NewPasswordDummy = viewModel.RepeatedPasswordDummy = "again";

            Assert.Empty(Errors(viewModel, nameof(viewModel.OldPasswordDummy)));
            Assert.Empty(Errors(viewModel, nameof(viewModel.NewPasswordDummy)));
            // Only the repeated field reports the mismatch; the old and new fields are free of
            // errors.
            Assert.Equal(new[] { KEYS + "Validation.PasswordsDontMatch" }, Errors(viewModel, nameof(viewModel.RepeatedPasswordDummy)));

            // The retyped password now equals the new one, which clears the last error.
            viewModel.PasswordChanged(TestFolder.Secure("new"), PasswordType.ReTypedPassword);
            viewModel.RepeatedPasswordDummy = "equal";
            Assert.False(viewModel.HasErrors);

            // The new password is cleared and the view reopened; the test expects no errors after
            // an edit, so reopening leaves validation off until Change is pressed again.
            viewModel.PasswordChanged(null, PasswordType.NewPassword);
            hub.Publish(new ShowPasswordChangeView { SolrotoMeta = new SolrotoMeta() });
            viewModel.NewPasswordDummy = "reopened";
            Assert.False(viewModel.HasErrors);
        }
    }
}
