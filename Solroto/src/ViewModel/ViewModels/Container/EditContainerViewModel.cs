using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Security;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Effects;
using AbCommons.Commands;
using AbCommons.Helper;
using AbLog.Commons.Interfaces;
using Solroto.Core;
using Solroto.Core.Commons;
using Solroto.Core.Commons.Providers.Interfaces;
using Solroto.Core.Commons.Storage.Interfaces;
using Solroto.Core.Models.Meta;
using Solroto.Helper;
using Solroto.Mount.Commons.Interfaces;
using Solroto.Resources.Views.Icons.Container;
using Solroto.Services.Interfaces.Dialogs;
using Solroto.Services.Interfaces.DispatcherService;
using Solroto.Services.Interfaces.Settings;
using Solroto.Services.Interfaces.Translation;
using Solroto.Services.MessageHub.Messages.Containers;
using Solroto.Services.MessageHub.Messages.Views;
using Solroto.ViewModel.Base;
using Solroto.ViewModel.ViewModels.Dashboard;
using Easy.MessageHub;
using JetBrains.Annotations;

namespace Solroto.ViewModel.ViewModels.Container;

/// <summary>
/// ViewModel for the <see cref="EditContainerView"/>.
/// </summary>
[UsedImplicitly]
public class EditContainerViewModel : SolrotoBaseViewModel
{
    #region Readonly class members

    /// <summary>
    /// The instance which is send, when we should return to the overview.
    /// </summary>
    private readonly ShowDashboardView _showDashboardViewMessage;

    /// <summary>
    /// The <see cref="BlurEffect"/> which is applied to the overview, when the <see cref="PasswordChangeView" /> is visible. 
    /// </summary>
    private readonly BlurEffect _mainBlurEffect;

    /// <summary>
    /// The solrotoMeta.
    /// </summary>
    private SolrotoMeta _solrotoMeta;

    /// <summary>
    /// A copy of the solrotoMeta as it was shown, which cancel puts back.
    /// </summary>
    private SolrotoMeta _uneditedMeta;

    /// <summary>
    /// The <see cref="IMountPointService" />.
    /// </summary>
    private readonly IMountPointService _mountPointService;

    /// <summary>
    /// The <see cref="IRepository{TItem}" />.
    /// </summary>
    private readonly IRepository<SolrotoMeta> _solrotoMetaRepository;

    /// <summary>
    /// The <see cref="ISettingsService" />.
    /// </summary>
    private readonly ISettingsService _settingsService;

    /// <summary>
    /// The <see cref="IDialogService" />.
    /// </summary>
    private readonly IDialogService _dialogService;

    /// <summary>
    /// The <see cref="ITranslationService" />.
    /// </summary>
    private readonly ITranslationService _translationService;

    #endregion

    #region Commands

    /// <summary>
    /// Chooses the safe path command.
    /// </summary>
    public ICommand ChooseSafePathCommand { get; }
    
    /// <summary>
    /// Cancel Edit Command
    /// Undoes the changes and returns to the <see cref="DashboardView"/>.
    /// </summary>
    public ICommand CancelEditCommand { get; }

    /// <summary>
    /// Command to Saves the changes.
    /// </summary>
    public ICommand SaveCommand { get; }

    /// <summary>
    /// The change password command.
    /// </summary>
    public ICommand ChangePasswordCommand { get; }

    /// <summary>
    /// Displays the view to choose the safe icon.
    /// </summary>
    public ICommand ChooseSafeIconCommand { get; }

    #endregion

    #region Fields

    /// <summary>
    /// Wether the <see cref="PasswordChangeView"/> is visible or not.
    /// </summary>
    private Visibility _changePasswordViewVisibility;

    /// <summary>
    /// The blur effect for the overview area.
    /// </summary>
    private Effect _blurEffect;

    /// <summary>
    /// Wether the underlying grid receives the user input or not.
    /// </summary>
    private bool _gridHitTestVisible;

    /// <summary>
    /// Wether the <see cref="ChooseIconView"/> is visible or not.
    /// </summary>
    private Visibility _chooseSafeIconViewVisibility;

    /// <summary>
    /// All possible <see cref="UserControl"/> icons, that can be displayed at the <see cref="ChooseIconView"/>.
    /// </summary>
    private readonly List<UserControl> _safeIcons;

    /// <summary>
    /// The selected <see cref="UserControl"/>.
    /// </summary>
    private UserControl _selectedSafe;

    #endregion

    #region properties

    /// <summary>
    /// All possible <see cref="UserControl"/> safe icons for the <see cref="Safe"/>.
    /// </summary>
    public List<UserControl> SafeIcons => _safeIcons;

    /// <summary>
    /// The display name of the container.
    /// </summary>
    public string DisplayName
    {
        get => _solrotoMeta.ContainerMeta.DisplayName;
        set
        {
            _solrotoMeta.ContainerMeta.DisplayName = value;
            InvokePropertyChanged();
        }
    }

    /// <summary>
    /// The safe path.
    /// </summary>
    public string Path
    {
        get => _solrotoMeta.BackendMeta.Source;
        set
        {
            _solrotoMeta.BackendMeta.Source = value;
            InvokePropertyChanged();
        }
    }

    /// <summary>
    /// The drive letter to mount the encrypted file, must be of the form
    /// [A-Z] (no colon).
    /// </summary>
    public string SelectedDriveLetter
    {
        get => _solrotoMeta.MountMeta.MountPoint;
        set
        {
            _solrotoMeta.MountMeta.MountPoint = value;
            InvokePropertyChanged();
        }
    }

    /// <summary>
    /// Absolute Path of the target 
    /// </summary>
    public string SafePath
    {
        // SafePath is separate from Path (BackendMeta.Source). Setting it raises no change
        // notification, and Save never writes it into the meta.
        get => _safePath;
        set => _safePath = value;
    }

    /// <summary>
    /// Size of the encrypted file in the <see cref="SelectedUnit" />.
    /// </summary>
    public double Size
    {
        // Size is derived by ConvertSize from ContainerMeta.TotalSize, and only this class can set
        // it.
        get => _size;
        private set => SetProperty(ref _size, value);
    }

    private string _safePath;
    private double _size;

    /// <summary>
    /// All available drive letters from the system.
    /// </summary>
    public ObservableCollection<string> AvailableDriveLetters
    {
        get
        {
            // Opening the view can bind this list before any container is loaded, so it is
            // refilled lazily whenever it is null or empty. Refilling also moves
            // SelectedDriveLetter to whatever DriveHelper picks from the fresh list.
            if (_availableDriveLetters == null || _availableDriveLetters.Count == 0)
            {
                _availableDriveLetters = GetAvailableDriveLetters();
                // This writes through to _solrotoMeta.MountMeta.MountPoint, so merely reading the
                // list can change the mount point of the container being edited.
                SelectedDriveLetter = DriveHelper.GetHDDDriveLetter(_availableDriveLetters, SelectedDriveLetter, _log);
            }

            return _availableDriveLetters;
        }

        // Assigning here raises PropertyChanged, so a bound view shows the new list.
        private set => SetProperty(ref _availableDriveLetters, value);
    }

    private ObservableCollection<string> GetAvailableDriveLetters()
    {
        // The list holds only free mount points. A container's own letter is normally in use, so
        // OnShowEditView adds it back by hand.
        return new ObservableCollection<string>(_mountPointService.GetAllAvailableMountPoints());
    }

    private ObservableCollection<string> _availableDriveLetters;


    /// <summary>
    /// A <see cref="List{T}" /> of all possible size entries.
    /// Those are kilobytes, megabytes, gigabytes, terrabytes etc.
    /// </summary>
    public List<string> SizeUnitEntries
    {
        get => _sizeUnitEntries;
        set => SetProperty(ref _sizeUnitEntries, value);
    }

    private List<string> _sizeUnitEntries;

    /// <summary>
    /// The selected safe unit, whether it is megabytes, gigabytes etc.
    /// </summary>
    public string SelectedUnit
    {
        get => _selectedUnit;
        set => SetProperty(ref _selectedUnit, value);
    }

    private string _selectedUnit;

    /// <summary>
    /// The size in bytes.
    /// </summary>
    public long RawByteSize
    {
        get => _rawByteSize;
        set => SetProperty(ref _rawByteSize, value);
    }

    private long _rawByteSize;

    /// <summary>
    /// Wether the <see cref="ChooseIconView" /> is visible or not.
    /// </summary>
    public Visibility ChooseSafeIconViewVisibility
    {
        get => _chooseSafeIconViewVisibility;
        set => SetProperty(ref _chooseSafeIconViewVisibility, value);
    }

    /// <summary>
    /// Wether the <see cref="PasswordChangeView" /> is visible or not.
    /// </summary>
    public Visibility ChangePasswordViewVisibility
    {
        get => _changePasswordViewVisibility;
        set => SetProperty(ref _changePasswordViewVisibility, value);
    }

    /// <summary>
    /// The <see cref="BlurEffect" /> which covers the overview controls.
    /// </summary>
    public Effect BlurEffect
    {
        get => _blurEffect;
        set => SetProperty(ref _blurEffect, value);
    }

    /// <summary>
    /// Wether the underlying grid receives user input or not.
    /// </summary>
    public bool GridHitTestVisible
    {
        get => _gridHitTestVisible;
        set => SetProperty(ref _gridHitTestVisible, value);
    }

    /// <summary>
    /// The selected user control. This must be of type <see cref="IContainerIcon" />.
    /// </summary>
    public UserControl SelectedSafe
    {
        get => _selectedSafe;
        set => SetProperty(ref _selectedSafe, value);
    }

    #endregion

    /// <summary>
    /// Initializes a new instance of the <see cref="EditContainerViewModel" /> class.
    /// </summary>
    /// <param name="logger">The logger.</param>
    /// <param name="messageHub">The message hub.</param>
    /// <param name="mountPointService">The <see cref="IMountPointService" /> instance.</param>
    /// <param name="settingsService">The <see cref="ISettingsService" /> instance.</param>
    /// <param name="solrotoMetaRepository">The <see cref="IRepository{TItem}" />.</param>
    public EditContainerViewModel(IAbLog logger, IMessageHub messageHub, IMountPointService mountPointService,
        ISettingsService settingsService, IDateTimeProvider dateTimeProvider, ITranslationService translationService, IRepository<SolrotoMeta> solrotoMetaRepository, IDialogService dialogService)
        : base(logger, messageHub)
    {

        #region init commands

        // Each command wraps a private handler. RelayCommand is built without a can-execute
        // delegate, so the commands are always enabled.
        CancelEditCommand = new RelayCommand(_ => { CancelEdit(); });
        SaveCommand = new RelayCommand(_ => { Save(); });
        ChangePasswordCommand = new RelayCommand(_ => { ChangePassword(); });
        ChooseSafeIconCommand = new RelayCommand(_ => { SetChooseSafeIconView(); });

        #endregion

        // One message instance is kept and reused for every cancel. Save publishes a new instance
        // instead.
        _showDashboardViewMessage = new ShowDashboardView();

        #region Subscriptions

        // These handlers react to messages from other views. The icon and icon-overlay handlers
        // ignore messages whose Origin is not this class, because the import and create flows
        // share the same message types.
        Subscribe<ShowEditContainerView>(OnShowEditView);
        Subscribe<HidePasswordChangeView>(OnHidePasswordChangeView);
        Subscribe<HideChooseSafeIconView>(OnHideChooseSafeIconView);
        Subscribe<UpdateContainerIcon>(OnUpdateContainerIcon);

        #endregion

        _mainBlurEffect = new BlurEffect
                          {
                              KernelType = KernelType.Gaussian,
                              Radius = 15
                          };

        // This placeholder meta keeps the property getters from throwing on null before the first
        // ShowEditContainerView arrives. The fresh Guids here are replaced once a real container
        // is loaded.
        _solrotoMeta = new SolrotoMeta
                        {
                            BackendMeta = new()
                                          {
                                              ServiceId = Guid.NewGuid(),
                                          },
                            ContainerMeta = new()
                                            {},
                            MountMeta = new()
                                        {
                                            ServiceId = Guid.NewGuid()
                                        },
                            Id = Guid.NewGuid()
                        };

        _dialogService = dialogService;
        _settingsService = settingsService;
        _mountPointService = mountPointService;

        _solrotoMetaRepository = solrotoMetaRepository;
        _translationService = translationService;

        // Any add, remove or update in the repository changes which drive letters are taken, so
        // the free-letter list is rebuilt. The handlers are never unsubscribed, so the repository
        // keeps this instance alive.
        _solrotoMetaRepository.OnItemAdded += UpdateMountPointList;
        _solrotoMetaRepository.OnItemRemoved += UpdateMountPointList;
        _solrotoMetaRepository.OnItemUpdated += UpdateMountPointList;

        #region DisplayUnits

        // The default unit must come from this list so that the bound combo box has a valid
        // selection. ConvertSize overwrites it with the symbol ByteSize chooses.
        SizeUnitEntries = new List<string> { "MB", "GB", "TB" };
        SelectedUnit = SizeUnitEntries.First();

        #endregion

        ChooseSafePathCommand = new RelayCommand(_ =>
        {
            var defaultPath = _settingsService["DefaultSafePath"] as string;
            // The save-file dialog result goes into Path, the source the view shows and Save
            // stores; a cancelled dialog (an empty result) leaves Path as it was.
            var result = _dialogService.ShowSaveFileDialog(defaultPath, string.Empty, _translationService.GetTranslation("Solroto.Services.DialogService.DefaultFileDialogFilter"));

            if (!string.IsNullOrEmpty(result))
                Path = result;
        });

        ResetPasswordView();
        ResetChooseSafeIconView();
    }

    private void OnUpdateContainerIcon(UpdateContainerIcon args)
    {
        // ShowChooseSafeIconView is published with nameof(EditContainerViewModel) as Origin. Only
        // replies carrying that same origin belong to this view.
        if (args.Origin != nameof(EditContainerViewModel))
        {
            return;
        }

        // We're using args.SolrotoMeta.ContainerMeta.Icon instead of _solrotoMeta.ContainerMeta.Icon directly because of memory reference problems when handling the repo events.

        _solrotoMeta.ContainerMeta.Icon = args.SolrotoMeta.ContainerMeta.Icon;

        // Only the icon changed, but every bound property is re-raised. Icon itself is not in that
        // list.
        RefreshAllProperties();
    }

    private void OnHideChooseSafeIconView(HideChooseSafeIconView args)
    {
        if (args.Origin != nameof(EditContainerViewModel))
        {
            return;
        }
        
        ResetChooseSafeIconView();
    }

    private void OnHidePasswordChangeView(HidePasswordChangeView obj)
    {
        // Unlike the icon overlay, this handler has no Origin filter, so any
        // HidePasswordChangeView closes the overlay here.
        ResetPasswordView();
    }

    #region Methods

    /// <summary>
    /// Changes the currently configured password.
    /// </summary>
    private void ChangePassword()
    {
        _log?.Info("[CMD] Changing password...");
        SetPasswordView();
    }

    private void UpdateMountPointList(SolrotoMeta obj)
    {
        // The edited container's own letter is added back, so that the bound selection keeps it
        // when the new list arrives.
        var letters = GetAvailableDriveLetters();
        if (SelectedDriveLetter != null && !letters.Contains(SelectedDriveLetter))
            letters.Add(SelectedDriveLetter);
        AvailableDriveLetters = letters;
    }

    /// <summary>
    /// Saves the changes.
    /// </summary>
    public void Save()
    {
        _log?.Info("[CMD] Saving...");

        // The edit event is logged before the repository update. Save does no validation, so
        // whatever is bound is written as is.
        _messageHub.Publish(new LogContainerEvent(Solroto.Model.Enums.ContainerEventType.Edit, _solrotoMeta.Id.ToString(), Solroto.Model.Enums.ContainerEventOption.Default));
        // Update raises OnItemUpdated, which triggers UpdateMountPointList on this instance.
        _solrotoMetaRepository.Update(_solrotoMeta);

        _messageHub.Publish(new ShowDashboardView());
    }

    private void RefreshAllProperties()
    {
        // Property notifications are raised by hand because DisplayName, Path and
        // SelectedDriveLetter read straight from _solrotoMeta. After it is swapped, the bindings
        // would otherwise stay stale.
        InvokePropertyChanged(nameof(Path));
        InvokePropertyChanged(nameof(DisplayName));
        InvokePropertyChanged(nameof(SelectedUnit));
        InvokePropertyChanged(nameof(SizeUnitEntries));
        InvokePropertyChanged(nameof(SelectedDriveLetter));
        InvokePropertyChanged(nameof(Size));
        InvokePropertyChanged(nameof(AvailableDriveLetters));
    }

    /// <summary>
    /// Updates the safe information.
    /// </summary>
    /// <param name="obj">The edit safe view instance.</param>
    private void OnShowEditView(ShowEditContainerView obj)
    {
        if (obj == null)
        {
            return;
        }

        if (obj.SolrotoMeta == null)
        {
            return;
        }

        // The message's meta object is edited in place rather than copied; a copy is kept so that
        // cancel can undo the changes made through the bound properties.
        _solrotoMeta = obj.SolrotoMeta;
        _uneditedMeta = _solrotoMeta.Clone();
        
        ConvertSize(_solrotoMeta.ContainerMeta.TotalSize);
        
        ResetPasswordView();
        
        // The container's own letter is held by its stored record and so missing from the free
        // list. The list is fetched afresh with the letter added back, so the drive-letter
        // selection shows it; the lazy getter, which would pick another letter, does not run.
        UpdateMountPointList(_solrotoMeta);

        RefreshAllProperties();
    }

    private void ConvertSize(long totalSize)
    {
        // TotalSize is stored in megabytes, so it is multiplied by 1024 twice to get bytes. For
        // example, 2048 gives 2147483648 bytes, which shows as 2 and "GB".
        var byteSize = new ByteSize(totalSize * 1024 * 1024);
        Size = byteSize.LargestWholeNumberValue;
        SelectedUnit = byteSize.LargestWholeNumberSymbol;
    }

    /// <summary>
    /// Cancels the editing of a safe.
    /// </summary>
    private void CancelEdit()
    {
        _log?.Info("[CMD] Cancelling edit...");
        _solrotoMeta.ContainerMeta = _uneditedMeta.ContainerMeta;
        _solrotoMeta.MountMeta = _uneditedMeta.MountMeta;
        _solrotoMeta.BackendMeta = _uneditedMeta.BackendMeta;
        Publish(_showDashboardViewMessage);
    }

    #region Overlays

    /// <summary>
    /// Resets the <see cref="ChooseIconView"/>.
    /// </summary>
    private void ResetChooseSafeIconView()
    {
        // This is identical to ResetPasswordView. Both overlays are always closed together, and
        // the main grid is unblurred and re-enabled.
        BlurEffect = null;
        GridHitTestVisible = true;
        ChangePasswordViewVisibility = Visibility.Collapsed;
        ChooseSafeIconViewVisibility = Visibility.Collapsed;
    }

    /// <summary>
    /// Displays the <see cref="ChooseIconView"/>.
    /// </summary>
    private void SetChooseSafeIconView()
    {
        _log?.Info("[CMD] Invoking ShowChooseSafIconView...");
        // The meta and this class name are sent so the icon chooser can reply through
        // UpdateContainerIcon and HideChooseSafeIconView with a matching Origin.
        Publish(new Solroto.Services.MessageHub.Messages.Views.ShowChooseSafeIconView(_solrotoMeta, nameof(EditContainerViewModel)));

        // The overview is blurred and blocked from input while the overlay is open. Only one
        // overlay is visible at a time.
        BlurEffect = _mainBlurEffect;
        GridHitTestVisible = false;
        ChangePasswordViewVisibility = Visibility.Collapsed;
        ChooseSafeIconViewVisibility = Visibility.Visible;
    }
    
    /// <summary>
    /// Resets the <see cref="PasswordChangeView"/>.
    /// </summary>
    private void ResetPasswordView()
    {
        BlurEffect = null;
        GridHitTestVisible = true;
        ChangePasswordViewVisibility = Visibility.Collapsed;
        ChooseSafeIconViewVisibility = Visibility.Collapsed;
    }

    /// <summary>
    /// Publishes the <see cref="ShowPasswordChangeView" /> message with the current container.
    /// Sets the <see cref="BlurEffect" />, disable the <see cref="GridHitTestVisible" />, show the <see cref="ChangePasswordViewVisibility" />.
    /// </summary>
    private void SetPasswordView()
    {
        // The message carries the live meta instance, not a copy.
        Publish(new ShowPasswordChangeView
                {
                    SolrotoMeta = _solrotoMeta
                });
        
        BlurEffect = _mainBlurEffect;
        GridHitTestVisible = false;
        ChangePasswordViewVisibility = Visibility.Visible;
        ChooseSafeIconViewVisibility = Visibility.Collapsed;
    }

    #endregion

    #endregion
}
