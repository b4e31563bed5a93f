/*
 * Holds the size page's typed size, unit, growth flag and icon. When the wizard leaves the page,
 * it turns the size into whole megabytes and writes it, with the flag and the icon's name, into
 * the meta in the shared context. The icon is picked in a separate chooser: the page publishes
 * ShowChooseSafeIconView with its own class name as origin, blurs itself and shows the overlay. It
 * then takes only the UpdateContainerIcon and HideChooseSafeIconView answers that carry that
 * origin. The chooser works on the meta stored by OnNavigatedTo, so the page must be entered
 * before the icon command runs.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Effects;
using AbCommons.Commands;
using AbLog.Commons.Interfaces;
using Solroto.Controls;
using Solroto.Controls.Wizard.Controllers;
using Solroto.Controls.Wizard.Models;
using Solroto.Core.Models.Meta;
using Solroto.Helper;
using Solroto.Services.Interfaces.Translation;
using Solroto.Services.MessageHub.Messages.Containers;
using Solroto.Services.MessageHub.Messages.Views;
using Solroto.Services.MessageHub.Messages.Views.WizardViews;
using Solroto.ViewModel.Base;
using Solroto.ViewModel.Interfaces.Container.WizardPages;
using Easy.MessageHub;

namespace Solroto.ViewModel.ViewModels.Container.WizardPages
{
    /// <summary>
    /// Third wizard page: the safe's size and unit, whether it grows as it fills, and its icon.
    /// Leaving it writes TotalSize (in megabytes), HasDynamicSize and Icon into the context's meta.
    /// </summary>
    public class CreateContainerSizePageViewModel : SolrotoBaseViewModel, ICreateContainerSizePageViewModel
    {
        private readonly ITranslationService _translationService;
        /// <summary>
        /// One blur instance is made once and reused each time the chooser opens.
        /// </summary>
        private readonly BlurEffect _mainBlurEffect = new() { KernelType = KernelType.Gaussian, Radius = 15 };

        private List<string> _sizeUnitEntries;
        private string _selectedUnit;
        private string _size;
        private bool _hasDynamicSize;
        private SafeControl _selectedSafe;
        private Effect _blurEffect;
        private Visibility _chooseSafeIconViewVisibility;
        private SolrotoMeta _solrotoMeta;

        public CreateContainerSizePageViewModel(IAbLog logger, IMessageHub messageHub, ITranslationService translationService) : base(logger, messageHub)
        {
            _translationService = translationService;

            ChooseSafeIconCommand = new RelayCommand(_ => { ShowChooseSafeIconView(); });

            // Only the chooser's answers to this page are taken; the edit view opens it too.
            Subscribe<UpdateContainerIcon>(args =>
            {
                if (args.Origin == nameof(CreateContainerSizePageViewModel))
                    SelectedSafe = SafeControlHelper.GetNewSafeInstanceByName(args.SolrotoMeta.ContainerMeta);
            });
            Subscribe<HideChooseSafeIconView>(args =>
            {
                if (args.Origin == nameof(CreateContainerSizePageViewModel))
                    HideChooseSafeIconView();
            });
            Subscribe<ClearCreateContainerWizardViews>(_ => ResetView());

            // Set before ResetView, which takes the first entry as the starting unit.
            SizeUnitEntries = new List<string> { "MB", "GB", "TB" };
            ResetView();
        }

        public TransitionController TransitionController { get; set; }

        public ICommand ChooseSafeIconCommand { get; set; }

        public List<string> SizeUnitEntries
        {
            get => _sizeUnitEntries;
            set => SetProperty(ref _sizeUnitEntries, value);
        }

        public string SelectedUnit
        {
            get => _selectedUnit;
            set => SetProperty(ref _selectedUnit, value);
        }

        /// <summary>
        /// The size as typed, in <see cref="SelectedUnit" />.
        /// </summary>
        public string Size
        {
            get => _size;
            set => SetProperty(ref _size, value);
        }

        /// <summary>
        /// Whether the safe's file grows as it fills instead of taking its whole size at once.
        /// </summary>
        public bool HasDynamicSize
        {
            get => _hasDynamicSize;
            set => SetProperty(ref _hasDynamicSize, value);
        }

        /// <summary>
        /// The chosen icon, a fresh instance this page alone shows.
        /// </summary>
        public SafeControl SelectedSafe
        {
            get => _selectedSafe;
            set => SetProperty(ref _selectedSafe, value);
        }

        public Effect BlurEffect
        {
            get => _blurEffect;
            set => SetProperty(ref _blurEffect, value);
        }

        public Visibility ChooseSafeIconViewVisibility
        {
            get => _chooseSafeIconViewVisibility;
            set => SetProperty(ref _chooseSafeIconViewVisibility, value);
        }

        public Task OnNavigatedTo(TransitionContext transitionContext)
        {
            // Read with as, so a missing key leaves the field null.
            _solrotoMeta = transitionContext.SharedContext["SolrotoMeta"] as SolrotoMeta;
            return Task.CompletedTask;
        }

        public Task OnNavigatingAway(TransitionContext transitionContext)
        {
            // GB and TB are scaled by 1024 into megabytes; any other unit counts as megabytes.
            var factor = SelectedUnit switch
            {
                "GB" => 1024d,
                "TB" => 1024d * 1024,
                _ => 1d
            };

            // Parsed with the current culture, so the decimal separator is the user's. The check
            // runs on the truncated product: "2.5" GB gives 2.5 × 1024 = 2560 MB, while "0.5" MB
            // truncates to 0 and is refused. Text that does not parse and negative numbers are
            // refused as well.
            if (!double.TryParse(Size, NumberStyles.Float, CultureInfo.CurrentCulture, out var size) || (long)(size * factor) <= 0)
            {
                TransitionController?.CancelTransition(_translationService.GetTranslation("Solroto.Views.CreateContainerWizard.Validation.InvalidSize"));
                return Task.CompletedTask;
            }

            var solrotoMeta = (SolrotoMeta)transitionContext.SharedContext["SolrotoMeta"];
            // Uses the same truncated product the check used, so a stored size is at least 1 MB.
            solrotoMeta.ContainerMeta.TotalSize = (long)(size * factor);
            solrotoMeta.ContainerMeta.HasDynamicSize = HasDynamicSize;
            // The icon is stored by name, and the summary page turns that name back into a
            // control.
            solrotoMeta.ContainerMeta.Icon = SafeControlHelper.GetSafeNameByType(SelectedSafe);
            return Task.CompletedTask;
        }

        private void ShowChooseSafeIconView()
        {
            _log?.Info("[CMD] Invoking ShowChooseSafeIconView...");
            // The chooser writes the chosen icon into this meta and answers with this page's name.
            _solrotoMeta.ContainerMeta.Icon = SafeControlHelper.GetSafeNameByType(SelectedSafe);
            Publish(new ShowChooseSafeIconView(_solrotoMeta, nameof(CreateContainerSizePageViewModel)));

            // The blur and the overlay are set together here and cleared together in
            // HideChooseSafeIconView.
            BlurEffect = _mainBlurEffect;
            ChooseSafeIconViewVisibility = Visibility.Visible;
        }

        /// <summary>
        /// Reached both from the chooser's hide message and from ResetView.
        /// </summary>
        private void HideChooseSafeIconView()
        {
            BlurEffect = null;
            ChooseSafeIconViewVisibility = Visibility.Collapsed;
        }

        private void ResetView()
        {
            Size = string.Empty;
            SelectedUnit = SizeUnitEntries.First();
            HasDynamicSize = false;
            // A new instance from the helper's overload with no arguments replaces the chosen
            // icon.
            SelectedSafe = SafeControlHelper.GetNewSafeInstanceByName();
            // Also closes the chooser overlay and removes the blur, so a cleared wizard never
            // opens with it showing.
            HideChooseSafeIconView();
        }
    }
}
