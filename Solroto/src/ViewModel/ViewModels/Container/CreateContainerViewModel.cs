/*
 * Drives the container-creation screen. A ShowCreateContainerView message picks the safe icon and
 * starts a background task. That task builds the container from the message's meta and has its
 * backend create it with the decrypted password. The backend reports progress through
 * ProgressUpdate, which queues CREATE_CONTAINER updates on the dispatcher; each sub-step sets the
 * overall bar and message, and formatting also drives the operation bar, a speed readout and the
 * shrinking safe graphic. When the task ends, a dispatcher continuation either stores the new meta
 * and logs a create event, or logs the failure and shows the dashboard. The stopwatch and
 * _lastBytes are shared across progress callbacks and reset at the start of each run.
 */
using Solroto.Container;
using Solroto.Container.Builders;
using Solroto.Controls;
using Solroto.Core.Commons.Models.Progress;
using Solroto.Core.Commons.Models.Progress.Enums;
using Solroto.Core.Commons.Providers.Interfaces;
using Solroto.Core.Commons.Storage.Interfaces;
using Solroto.Core.Models.Meta;
using Solroto.Helper;
using Solroto.Model.Enums;
using Solroto.Services.Encryption.Models;
using Solroto.Services.Interfaces.DispatcherService;
using Solroto.Services.Interfaces.Encryption;
using Solroto.Services.Interfaces.Translation;
using Solroto.Services.MessageHub.Messages.Containers;
using Solroto.Services.MessageHub.Messages.Views;
using Solroto.ViewModel.Base;
using Easy.MessageHub;
using System;
using System.Diagnostics;
using System.Threading.Tasks;
using System.Windows;
using static Solroto.Services.MessageHub.Messages.Views.ShowCreateContainerView;

namespace Solroto.ViewModel.ViewModels.Container
{
    public class CreateContainerViewModel : SolrotoBaseViewModel
    {
        /// <summary>
        /// Full height of the safe graphic. SafeHeight and the top margin are both this value times
        /// (1 - percentage), so 0% gives 240 and 100% gives 0.
        /// </summary>
        private const double SAFE_HEIGHT = 240;
        private string _overallStatusMessage;
        private string _operationStatusMessage;

        private int _overallProgress;
        private int _operationProgress;
        private int _operationMaximumProgress;
        private int _overallMaximumProgress;

        private readonly IRepository<SolrotoMeta> _solrotoMetaRepository;
        private readonly IDispatcherService _dispatcherService;
        private readonly ITranslationService _translationService;

        /// <summary>
        /// Times the gap between formatting progress samples; CalculateSpeedOutput stops and
        /// restarts it on each sample, and CreateContainer restarts it for each run.
        /// </summary>
        private readonly Stopwatch _stopwatch;
        private readonly IDateTimeProvider _solrotoDateTimeProvider;

        /// <summary>
        /// Sub-task position of the previous formatting sample, subtracted from the next one to get
        /// the bytes written since then.
        /// </summary>
        private ulong _lastBytes;
        private double _safeHeight;
        private Thickness _safeMargin;
        private SafeControl _safeIcon;
        private readonly IPasswordMemoryProtectionService _passwordMemoryProtectionService;
        private readonly IPasswordDataStorageService _passwordDataStorageService;

        public Thickness SafeMargin
        {
            get => _safeMargin;
            private set => SetProperty(ref _safeMargin, value);
        }

        public double SafeHeight
        {
            get => _safeHeight;
            private set => SetProperty(ref _safeHeight, value);
        }

        public string OverallStatusMessage
        {
            get => _overallStatusMessage;
            private set => SetProperty(ref _overallStatusMessage, value);
        }

        public string OperationStatusMessage
        {
            get => _operationStatusMessage;
            private set => SetProperty(ref _operationStatusMessage, value);
        }

        public int OverallProgress
        {
            get => _overallProgress;
            private set => SetProperty(ref _overallProgress, value);
        }

        public int OperationProgress
        {
            get => _operationProgress;
            private set => SetProperty(ref _operationProgress, value);
        }

        public int OperationMaximumProgress
        {
            get => _operationMaximumProgress;
            private set => SetProperty(ref _operationMaximumProgress, value);
        }

        public int OverallMaximumProgress
        {
            get => _overallMaximumProgress;
            private set => SetProperty(ref _overallMaximumProgress, value);
        }

        public SafeControl SafeIcon
        {
            get => _safeIcon;
            set => SetProperty(ref _safeIcon, value);
        }

        public CreateContainerViewModel(
            AbLog.Commons.Interfaces.IAbLog logger,
            IMessageHub messageHub,
            ITranslationService translationService,
            IRepository<SolrotoMeta>
            solrotoMetaRepository,
            IDispatcherService dispatcherService,
            IPasswordMemoryProtectionService passwordMemoryProtectionService,
            IPasswordDataStorageService passwordDataStorageService,
            IDateTimeProvider solrotoDateTimeProvider) : base(logger, messageHub)
        {
            // Services 
            this._passwordMemoryProtectionService = passwordMemoryProtectionService;
            this._passwordDataStorageService = passwordDataStorageService;

            this._solrotoMetaRepository = solrotoMetaRepository;

            this._dispatcherService = dispatcherService;
            this._translationService = translationService;

            this._stopwatch = new Stopwatch();
            this._solrotoDateTimeProvider = solrotoDateTimeProvider;

            this.SafeIcon = SafeControlHelper.GetNewSafeInstanceByName();

            this.Subscribe<ShowCreateContainerView>(this.ShowCreateContainer);

            // The left offset of -45 is used by every margin set in this class; only the top value
            // changes.
            this.SafeMargin = new Thickness(-45.0, SAFE_HEIGHT, 0, 0);
            this.SafeHeight = SAFE_HEIGHT;
            this.SetSafeMargin(0);
            // Both bars start at 0 of 100 with no message, the same state CreateContainer resets
            // to before each run.
            this.SetOverallProgress(0, 100, string.Empty);
            this.SetOperationProgress(0, 100, string.Empty);
        }

        /// <summary>
        /// The icon is chosen on the calling thread, then CreateContainer runs through
        /// Task.Factory.StartNew. Its Task&lt;SolrotoMeta&gt; is followed by a continuation that
        /// runs whether the build succeeded or faulted.
        /// </summary>
        private void ShowCreateContainer(ShowCreateContainerView obj)
        {
            // Get New SafeIcon by Meta
            this.SafeIcon = SafeControlHelper.GetNewSafeInstanceByName(obj?.SolrotoMeta?.ContainerMeta);

            // Spawn new Task
            _ = Task.Factory.StartNew(() => CreateContainer(obj)).ContinueWith(solrotoMetaTask =>
            {
                // Logging and storing run on the dispatcher after the build. A faulted build is
                // logged as an error, nothing is stored, and the dashboard is shown again.
                this._dispatcherService.BeginInvoke(() =>
                {
                    if (solrotoMetaTask.IsFaulted)
                    {
                        this._log?.Error("Error while creating the safe.", solrotoMetaTask.Exception);
                        _ = this.Publish(new ShowDashboardView());
                        return;
                    }

                    // On success the result is the same meta object that came with the message;
                    // its Id tags the create event before the meta is added to the repository.
                    this._messageHub.Publish(new LogContainerEvent(ContainerEventType.Create, solrotoMetaTask.Result.Id.ToString()));
                    this._solrotoMetaRepository.Add(solrotoMetaTask.Result);
                });
            });
        }

        /// <summary>
        /// Runs on the task started by ShowCreateContainer and returns the meta only after the
        /// backend call returns, while progress arrives meanwhile through ProgressUpdate. Any
        /// exception here, including one from a null message or meta, faults the task and is
        /// handled by the continuation.
        /// </summary>
        private SolrotoMeta CreateContainer(ShowCreateContainerView obj)
        {
            // Resets graphic, both bars and the speed sample first so a second run does not start
            // from the previous run's values.
            this.SetSafeHeight(0);
            this.SetSafeMargin(0);
            this.SetOverallProgress(0, 100, string.Empty);
            this.SetOperationProgress(0, 100, string.Empty);
            this._lastBytes = 0;
            this._stopwatch.Restart();

            var solrotoMeta = obj.SolrotoMeta;
            var passwordData = obj.PasswordData;

            var solrotoContainerBuilder = new SolrotoContainerBuilder();
            var solrotoContainerBuildDirector = new SolrotoContainerBuildDirector();
            // The director assembles the container and its backend from the three meta parts; the
            // backend called below comes from this result.
            var solrotoContainer = solrotoContainerBuildDirector.Build(solrotoMeta.ContainerMeta, solrotoMeta.MountMeta, solrotoMeta.BackendMeta, solrotoContainerBuilder, this._solrotoDateTimeProvider, this._log);
            // The password data is turned into a SecureString only here, right before it is handed
            // to the backend.
            var securePassword = this._passwordMemoryProtectionService.GenerateDecryptedSecureString(passwordData);
            // TotalSize is held in megabytes and the backend takes bytes. It is cast to ulong, so a
            // negative size would wrap to a very large value.
            solrotoContainer.Backend.CreateContainer((ulong)solrotoContainer.ContainerMeta.TotalSize * 1024 * 1024, solrotoContainer.ContainerMeta.HasDynamicSize, securePassword, ProgressUpdate);
            return solrotoMeta;
        }

        /// <summary>
        /// Moves the graphic down by the same amount SetSafeHeight uses, clamped to 0..240; for
        /// example 0.25 gives a top margin of 180. If the calculation throws, the margin falls back
        /// to the full 240.
        /// </summary>
        private void SetSafeMargin(double percentage)
        {
            try
            {
                var height = SAFE_HEIGHT * (1 - percentage);
                if (height > SAFE_HEIGHT) height = SAFE_HEIGHT;
                if (height < 0) height = 0;

                // Set new Margins
                this.SafeMargin = new Thickness(-45.0, height, 0, 0);
            }
            catch (Exception ex)
            {
                this._log?.Error("Failed to calculate safe height.", ex);
                this.SafeMargin = new Thickness(-45.0, SAFE_HEIGHT, 0, 0);
            }
        }

        /// <summary>
        /// Same formula and clamp as SetSafeMargin, but on failure the height falls back to 0
        /// rather than the full value. A percentage above 1 clamps to 0 and a negative one clamps
        /// to 240.
        /// </summary>
        private void SetSafeHeight(double percentage)
        {
            double height;

            try
            {
                height = SAFE_HEIGHT * (1 - percentage);
                if (height > SAFE_HEIGHT) height = SAFE_HEIGHT;
                if (height < 0) height = 0;
            }
            catch (Exception ex)
            {
                this._log?.Error("Failed to calculate safe height.", ex);
                height = 0;
            }

            // Set new height
            this.SafeHeight = height;
        }

        /// <summary>
        /// Backend callback. Only CREATE_CONTAINER updates are handled and all others are dropped;
        /// the handling is queued on the dispatcher instead of running inside the callback.
        /// </summary>
        private void ProgressUpdate(ProgressUpdateArgs arg)
        {
            if (arg.CurrentTask == ProgressTasks.CREATE_CONTAINER)
                this._dispatcherService.BeginInvoke(() => EvaluateCreateContainerSubTask(arg));
        }

        /// <summary>
        /// Sub-steps not listed in this switch change nothing. Every listed step except formatting
        /// resets the operation bar to 0 of 100 with an empty message, so only formatting shows
        /// detail there.
        /// </summary>
        private void EvaluateCreateContainerSubTask(ProgressUpdateArgs arg)
        {
            double percentage;

            switch (arg.CurrentSubTask)
            {
                case ProgressSubTasks.SUCCESS:
                    this.SetOverallProgress(arg.currentPosition, arg.totalPosition, this._translationService.GetTranslation("Solroto.StatusMessage.CreateContainer.Overall.Success"));
                    this.SetOperationProgress(0, 100, string.Empty);
                    // SUCCESS leaves the screen by showing the dashboard; storing the meta happens
                    // separately in the continuation in ShowCreateContainer.
                    _ = this.Publish(new ShowDashboardView());
                    break;
                case ProgressSubTasks.INITIALIZE:
                    this.SetOverallProgress(arg.currentPosition, arg.totalPosition, this._translationService.GetTranslation("Solroto.StatusMessage.CreateContainer.Overall.Initialize"));
                    this.SetOperationProgress(0, 100, string.Empty);
                    break;
                case ProgressSubTasks.ATTACH_DRIVER:
                    this.SetOverallProgress(arg.currentPosition, arg.totalPosition, this._translationService.GetTranslation("Solroto.StatusMessage.CreateContainer.Overall.AttachDriver"));
                    this.SetOperationProgress(0, 100, string.Empty);
                    break;
                case ProgressSubTasks.CREATE_TEMPORARY_HEADER:
                    this.SetOverallProgress(arg.currentPosition, arg.totalPosition, this._translationService.GetTranslation("Solroto.StatusMessage.CreateContainer.Overall.CreateTemporaryHeader"));
                    this.SetOperationProgress(0, 100, string.Empty);
                    break;
                case ProgressSubTasks.PREALLOCATE_CONTAINER:
                    this.SetOverallProgress(arg.currentPosition, arg.totalPosition, this._translationService.GetTranslation("Solroto.StatusMessage.CreateContainer.Overall.PreallocateContainer"));
                    this.SetOperationProgress(0, 100, string.Empty);
                    break;
                case ProgressSubTasks.WRITE_HEADER:
                    this.SetOverallProgress(arg.currentPosition, arg.totalPosition, this._translationService.GetTranslation("Solroto.StatusMessage.CreateContainer.Overall.WriteHeader"));
                    this.SetOperationProgress(0, 100, string.Empty);
                    break;
                case ProgressSubTasks.FORMAT_CONTAINER:
                    // A position of 0 gives 0 without dividing. Example: 256 of 1024 gives 0.25,
                    // so the operation bar shows 25 of 100 and the safe height becomes 180.
                    if (arg.currentSubTaskPosition != 0)
                        percentage = arg.currentSubTaskPosition / (double)arg.totalSubTaskPosition;
                    else
                        percentage = 0;

                    this.SetOverallProgress(arg.currentPosition, arg.totalPosition, this._translationService.GetTranslation("Solroto.StatusMessage.CreateContainer.Overall.FormatContainer"));
                    // Multiplying by 100 and casting truncates, so 0.259 shows as 25.
                    this.SetOperationProgress((ulong)(percentage * 100d), 100,
                        this.CalculateSpeedOutput(percentage, arg.currentSubTaskPosition, arg.totalSubTaskPosition, this._translationService.GetTranslation("Solroto.StatusMessage.CreateContainer.Operation.FormatContainer")));
                    this.SetSafeHeight(percentage);
                    break;
            }
        }

        /// <summary>
        /// Builds the formatting status text from the bytes written since the previous sample and
        /// the time elapsed since then. The translated message is formatted with the fraction as
        /// {0}, the speed with "/s" as {1}, and the current position in readable byte units as {2}.
        /// </summary>
        private string CalculateSpeedOutput(double percentage, ulong currentSubTaskPosition, ulong totalSubTaskPosition, string message)
        {
            _stopwatch.Stop();
            var milliseconds = _stopwatch.Elapsed.TotalMilliseconds;
            // A zero elapsed time is treated as one second so the division below never divides by
            // zero; the speed then equals the byte delta.
            if (milliseconds <= 0) milliseconds = 1000;

            // Unsigned subtraction: positions only grow within a run, and each run starts from 0.
            var currentBytes = currentSubTaskPosition - this._lastBytes;
            // Example: 50,000,000 bytes over 500 ms gives 100,000,000 bytes per second.
            var speedBytesPerSecondRaw = currentBytes / (milliseconds / 1000);
            this._log?.Debug(string.Format("Speed | {0} | {1}", currentBytes, speedBytesPerSecondRaw));

            var speedInBytes = AbCommons.Helper.ByteSize.FromBytes(speedBytesPerSecondRaw);
            var output = string.Format(message, percentage, speedInBytes.ToString() + @"/s", AbCommons.Helper.ByteSize.FromBytes(currentSubTaskPosition).ToString());
            _lastBytes = currentSubTaskPosition;
            // Restarting here makes the next sample measure from this call; the first sample of a
            // run measures from the run's start.
            _stopwatch.Restart();
            return output;
        }

        /// <summary>
        /// Sets the overall bar and message and logs them at debug level; the ulong positions are
        /// cast to int for the bound properties.
        /// </summary>
        private void SetOverallProgress(ulong overallProgress, ulong maximumProgress, string message)
        {
            this._log?.Debug(string.Format("{0} | {1} | {2}", message, overallProgress, maximumProgress));

            this.OverallStatusMessage = message;
            this.OverallProgress = (int)overallProgress;
            this.OverallMaximumProgress = (int)maximumProgress;
        }

        /// <summary>
        /// Works like SetOverallProgress but for the operation bar, and without logging.
        /// </summary>
        private void SetOperationProgress(ulong currentProgress, ulong maximumProgress, string message)
        {
            this.OperationStatusMessage = message;
            this.OperationProgress = (int)currentProgress;
            this.OperationMaximumProgress = (int)maximumProgress;
        }
    }
}
