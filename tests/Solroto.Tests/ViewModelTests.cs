/*
 * Tests settings and footer view models against a real MessageHub. Each settings change must reach
 * the JSON file at once and announce the activity-log state. The footer commands must publish the
 * wizard messages.
 */
using System.Collections.Generic;
using Easy.MessageHub;
using Solroto.Model;
using Solroto.Services.MessageHub.Messages.Containers;
using Solroto.Services.Translation;
using Solroto.ViewModel.ViewModels;
using Solroto.ViewModel.ViewModels.Dashboard;
using Xunit;

namespace Solroto.Tests
{
    public class ViewModelTests
    {
        [Fact]
        public void SettingsAreSavedOnEachChangeAndTheLogStateIsAnnounced()
        {
            using var folder = new TestFolder();
            var path = folder.File("settings.json");
            var hub = new MessageHub();
            var announced = new List<bool>();
            hub.Subscribe<ActivityLogStateChanged>(msg => announced.Add(msg.Enabled));
            // The settings are loaded from the same path the test later reads back, so the
            // assertions see exactly what the view model wrote.
            var settings = new SettingsViewModel(null, hub, AppSettings.Load(path), null, new TranslationService(null));

            settings.EnableActivityLogs = false;
            settings.UnmountAfterMinutes = settings.IdleOptions[0].Value;

            // Loading again from disk, instead of reading the in-memory object, proves that each
            // setter saved the file by itself.
            var saved = AppSettings.Load(path);
            Assert.False(saved.EnableActivityLogs);
            Assert.Equal(5, saved.UnmountAfterMinutes);
            // Only the change to the log flag publishes a message; changing the idle time
            // announces nothing, so exactly one false is expected.
            Assert.Equal(new[] { false }, announced);
            Assert.Equal("5 minutes", settings.IdleOptions[0].DisplayText);
        }

        [Fact]
        public void FooterOpensTheCreateWizardOnItsFirstPageAndTheImport()
        {
            var hub = new MessageHub();
            var shown = new List<object>();
            hub.Subscribe<ShowCreateContainerWizard>(shown.Add);
            hub.Subscribe<ShowImportContainerWizard>(shown.Add);
            var footer = new FooterViewModel(null, hub);

            footer.AddSafeCommand.Execute(null);
            footer.ImportSafeCommand.Execute(null);

            // The create wizard must open on its name-and-location page, and the two messages are
            // expected in the order the commands ran.
            Assert.Equal(ShowCreateContainerWizardPages.CreateContainerNameLocationPageView, Assert.IsType<ShowCreateContainerWizard>(shown[0]).ShowCreateContainerWizardPage);
            Assert.IsType<ShowImportContainerWizard>(shown[1]);
        }
    }
}
