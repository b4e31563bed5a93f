/*
 * Drives the wizard's TransitionController with recording fake pages and real wizard pages. A page
 * may veto leaving it when moving forward but not when moving back, and the veto reason becomes
 * the controller's error message. A ClearCreateContainerWizardViews message resets the wizard to
 * its first page with a fresh, empty shared context. The same message makes the password page
 * forget its input, and the footer's add command makes the name page refresh its drive letters.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Easy.MessageHub;
using Solroto.Controls.Wizard.Controllers;
using Solroto.Controls.Wizard.Models;
using Solroto.Controls.Wizard.ViewModel.Interfaces;
using Solroto.Core.Models.Meta;
using Solroto.Mount.Commons.Models;
using Solroto.Mount.Services.Vera;
using Solroto.Services.MessageHub.Messages.Views.WizardViews;
using Solroto.Services.Translation;
using Solroto.ViewModel.ViewModels.Container.WizardPages;
using Solroto.ViewModel.ViewModels.Dashboard;
using Xunit;

namespace Solroto.Tests
{
    public class WizardTests
    {
        /// <summary>
        /// A page that records its calls and refuses to be left while Refuse is set.
        /// </summary>
        private class FakePage : IAbWizardStepBaseViewModel
        {
            public string Refuse;
            public List<string> Calls { get; } = new();
            public TransitionController TransitionController { get; set; }

            public Task OnNavigatedTo(TransitionContext transitionContext)
            {
                Calls.Add("to");
                return Task.CompletedTask;
            }

            public Task OnNavigatingAway(TransitionContext transitionContext)
            {
                Calls.Add("away");
                if (Refuse != null)
                    TransitionController.CancelTransition(Refuse);
                return Task.CompletedTask;
            }
        }

        [Fact]
        public async Task ARefusedMoveForwardKeepsThePageAndBackIsAllowed()
        {
            var hub = new MessageHub();
            var controller = new TransitionController(hub);
            var first = new FakePage();
            var second = new FakePage();
            controller.SetSteps(new[] { first, second });

            // A forward move first asks the current page to let go ("away") and then tells the
            // target page it arrived ("to").
            Assert.True(await controller.MoveTo(1));
            Assert.Equal(new[] { "away" }, first.Calls);
            Assert.Equal(new[] { "to" }, second.Calls);

            second.Refuse = "no";
            // The second page refuses as well, yet moving back still succeeds, so a refusal only
            // blocks forward moves.
            Assert.True(await controller.MoveTo(0));
            Assert.Equal(0, controller.CurrentIndex);

            first.Refuse = "name missing";
            // The reason passed to CancelTransition becomes ErrorMessage, and the index stays
            // where it was.
            Assert.False(await controller.MoveTo(1));
            Assert.Equal(0, controller.CurrentIndex);
            Assert.Equal("name missing", controller.ErrorMessage);

            first.Refuse = null;
            Assert.True(await controller.MoveTo(1));
            // A successful move clears the earlier error.
            Assert.Null(controller.ErrorMessage);

            var context = controller.TransitionContext;
            context.SharedContext["SolrotoMeta"] = "meta";
            // Clearing the wizard views returns to page 0 and replaces the context, dropping
            // shared data such as the entry stored above.
            hub.Publish(new ClearCreateContainerWizardViews());
            Assert.Equal(0, controller.CurrentIndex);
            Assert.NotSame(context, controller.TransitionContext);
            Assert.Empty(controller.TransitionContext.SharedContext);
        }

        [Fact]
        public async Task PasswordPageKeepsTheWizardOnMissingOrUnequalPasswords()
        {
            var hub = new MessageHub();
            var controller = new TransitionController(hub);
            var page = new CreateContainerPasswordPageViewModel(null, hub, null, new TranslationService(null));
            var next = new FakePage();
            controller.SetSteps(new IAbWizardStepBaseViewModel[] { page, next });

            // Only the first box is filled, so the forward move is refused with the both-boxes
            // message.
            page.PasswordChanged(TestFolder.Secure("secret"));
            Assert.False(await controller.MoveTo(1));
            Assert.Equal("Please enter the password in both boxes.", controller.ErrorMessage);

            // The retyped value differs only in letter case, which still counts as unequal.
            page.ReTypePasswordChanged(TestFolder.Secure("secreT"));
            Assert.False(await controller.MoveTo(1));
            Assert.Equal("The passwords do not match.", controller.ErrorMessage);

            // A cleared page has forgotten both passwords and empties the view's boxes.
            var cleared = false;
            page.OnClearPassword += () => cleared = true;
            hub.Publish(new ClearCreateContainerWizardViews());
            Assert.True(cleared);
            // After clearing, typing one password is refused as missing, which shows the retyped
            // one was forgotten as well.
            page.PasswordChanged(TestFolder.Secure("secreT"));
            Assert.False(await controller.MoveTo(1));
            Assert.Equal("Please enter the password in both boxes.", controller.ErrorMessage);
        }

        [Fact]
        public void NamePageOffersNoLetterOfASafeStoredSinceTheWizardWasLastOpened()
        {
            var hub = new MessageHub();
            // The test adds a safe to this list between clearing and reopening the wizard, and
            // expects its letter to be withheld afterwards.
            var repository = new MountTests.MetaList();
            var page = new CreateContainerNameLocationPageViewModel(null, hub, null, null, new VeraMountPointService(null, repository), new TranslationService(null));
            var letter = page.SelectedDriveLetter;

            // Finish clears the pages before the new safe is stored with the letter they offered.
            hub.Publish(new ClearCreateContainerWizardViews());
            repository.Add(new SolrotoMeta { Id = Guid.NewGuid(), MountMeta = new MountMeta { MountPoint = letter } });
            // The clear ran before the safe existed, so opening the create wizard from the footer
            // must refresh the offered letters.
            new FooterViewModel(null, hub).AddSafeCommand.Execute(null);

            Assert.DoesNotContain(letter, page.AvailableDriveLetters);
            Assert.NotEqual(letter, page.SelectedDriveLetter);
        }
    }
}
