using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using AbLog.Commons.Interfaces;
using Easy.MessageHub;

namespace Solroto.ViewModel.Base
{
    /// <summary>
    /// Base of every view model: the logger and the message hub, property change notification and
    /// validation that reports its errors to bindings.
    /// </summary>
    public abstract class SolrotoBaseViewModel : INotifyPropertyChanged, INotifyDataErrorInfo
    {
        protected readonly IAbLog _log;
        protected readonly IMessageHub _messageHub;

        protected SolrotoBaseViewModel(IAbLog logger, IMessageHub messageHub)
        {
            _log = logger;
            _messageHub = messageHub;

            SubscribeToMessages();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;

        /// <summary>
        /// Asked for the errors of a property (name and value in, error texts out).
        /// </summary>
        public event Func<string, object, List<string>> OnValidation;

        public Dictionary<string, List<string>> PropErrors { get; } = new();

        public bool HasErrors => PropErrors.Values.Any(errors => errors.Count > 0);

        public IEnumerable GetErrors(string propertyName) =>
            propertyName != null && PropErrors.TryGetValue(propertyName, out var errors) ? errors : Enumerable.Empty<string>();

        /// <summary>
        /// Runs before the subclass constructor body; an override calls base.
        /// </summary>
        protected virtual void SubscribeToMessages()
        {
        }

        protected Guid Subscribe<T>(Action<T> action) => _messageHub.Subscribe(action);

        /// <summary>
        /// Publishes at once; every subscriber has the message when the returned task is there.
        /// </summary>
        protected Task Publish<T>(T message)
        {
            _messageHub.Publish(message);
            return Task.CompletedTask;
        }

        protected void InvokePropertyChanged([CallerMemberName] string propertyName = null) =>
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

        protected bool SetProperty<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
                return false;

            field = value;
            Validate(propertyName, value);
            InvokePropertyChanged(propertyName);
            return true;
        }

        /// <summary>
        /// Validates every public property the view model itself declares.
        /// </summary>
        protected void ValidateAll()
        {
            foreach (var property in GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)
                         .Where(p => p.CanRead && p.GetIndexParameters().Length == 0))
                Validate(property.Name, property.GetValue(this));
        }

        private void Validate(string propertyName, object value)
        {
            if (OnValidation == null)
                return;

            PropErrors[propertyName] = OnValidation(propertyName, value) ?? new List<string>();
            ErrorsChanged?.Invoke(this, new DataErrorsChangedEventArgs(propertyName));
        }
    }
}
