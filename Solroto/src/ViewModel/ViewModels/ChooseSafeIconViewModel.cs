/*
 * Lets the user pick a container icon from SafeControlHelper's list. A ShowChooseSafeIconView
 * message supplies the metadata and an origin and preselects the icon named in the container
 * metadata. Selecting an icon marks it open and closes the previous one. Save writes the chosen
 * icon name into the metadata in place, then publishes UpdateContainerIcon and
 * HideChooseSafeIconView with the same origin. Cancel only publishes the hide message.
 */
using AbCommons.Commands;
using AbLog.Commons.Interfaces;
using Solroto.Controls;
using Solroto.Core.Commons.Storage.Interfaces;
using Solroto.Core.Models.Meta;
using Solroto.Helper;
using Solroto.Services.MessageHub.Messages.Containers;
using Solroto.Services.MessageHub.Messages.Views;
using Solroto.ViewModel.Base;
using Easy.MessageHub;
using System.Collections.Generic;
using System.Windows.Input;

namespace Solroto.ViewModel.ViewModels
{
    public class ChooseSafeIconViewModel : SolrotoBaseViewModel
    {
        #region private variables

        private List<SafeControl> _safeIcons;
        private SafeControl _selectedSafe;
        /// <summary>
        /// After every set this equals the current selection, so the next set knows which control
        /// to close.
        /// </summary>
        private SafeControl _previouslySelectedSafe;
        public SolrotoMeta SolrotoMeta { get; set; }
        private IRepository<SolrotoMeta> metaRepository;
        /// <summary>
        /// Echoed back in the update and hide messages so the receiver can tell which screen opened
        /// this one.
        /// </summary>
        private string _origin;

        #endregion

        #region commands

        public ICommand CancelCommand { get; }
        public ICommand SaveCommand { get; }

        #endregion

        #region bindable properties

        public List<SafeControl> SafeIcons
        {
            get { return _safeIcons; }
            set { SetProperty(ref _safeIcons, value); }
        }
        public SafeControl SelectedSafe
        {
            get { return _selectedSafe; }
            // The previous control is closed before the new one is opened. Reselecting the same
            // control therefore closes and reopens it, and setting null only closes the previous
            // one.
            set
            {
                if (_previouslySelectedSafe != null)
                {
                    _previouslySelectedSafe.IsOpen = false;
                }

                _selectedSafe = value;

                if (_selectedSafe != null)
                {
                    _selectedSafe.IsOpen = true;
                }

                _previouslySelectedSafe = _selectedSafe;

                InvokePropertyChanged(nameof(SelectedSafe));
            }
        }

        #endregion

        #region constructors
        public ChooseSafeIconViewModel(IAbLog logger, IMessageHub messageHub, IRepository<SolrotoMeta> repository) : base(logger, messageHub)
        {
            metaRepository = repository;

            CancelCommand = new RelayCommand(_ =>
            {
                Cancel();
            });

            SaveCommand = new RelayCommand(_ =>
            {
                Save();
            });

            SafeIcons = SafeControlHelper.SafeControls;

            // Default selection before any show message, obtained by passing null instead of
            // container metadata.
            SelectedSafe = SafeControlHelper.GetSelectedSafeInstanceByName(null);

            Subscribe<ShowChooseSafeIconView>(OnShowChooseSafeIconView);
        }
        #endregion

        #region private helper methods

        /// <summary>
        /// A null message is ignored; otherwise its SolrotoMeta replaces the current one and must
        /// carry ContainerMeta for the preselection.
        /// </summary>
        private void OnShowChooseSafeIconView(ShowChooseSafeIconView obj)
        {
            if (obj == null)
            {
                return;
            }

            SolrotoMeta = obj.SolrotoMeta;
            _origin = obj.Origin;

            SelectedSafe = SafeControlHelper.GetSelectedSafeInstanceByName(SolrotoMeta.ContainerMeta);
        }
        private void Cancel()
        {
            _log?.Info("[CMD] Cancelling...");

            _messageHub.Publish(new HideChooseSafeIconView(_origin));
        }

        /// <summary>
        /// Depends on a prior show message having set SolrotoMeta. The metadata object is changed
        /// before UpdateContainerIcon is published, and the update is sent before the hide.
        /// </summary>
        private void Save()
        {
            SolrotoMeta.ContainerMeta.Icon = SafeControlHelper.GetSafeNameByType(SelectedSafe);
            _messageHub.Publish(new UpdateContainerIcon(SolrotoMeta, _origin));
            _messageHub.Publish(new HideChooseSafeIconView(_origin));
        }
        #endregion
    }
}
