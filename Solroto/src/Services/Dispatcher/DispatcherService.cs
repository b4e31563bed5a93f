using System.Windows;
using System.Windows.Threading;
using AbLog.Commons.Interfaces;
using Solroto.Services.Base;
using Solroto.Services.Interfaces.DispatcherService;

namespace Solroto.Services.Dispatcher
{
    /// <summary>
    /// DispatcherService
    /// </summary>
    /// <seealso cref="Solroto.Services.Base.SolrotoBaseService" />
    /// <seealso cref="Solroto.Services.Interfaces.DispatcherService.IDispatcherService" />
    public class DispatcherService : SolrotoBaseService, IDispatcherService
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DispatcherService"/> class.
        /// </summary>
        /// <param name="logger">The logger.</param>
        public DispatcherService(IAbLog logger) : base(logger)
        {
       
        }

        /// <summary>
        /// Runs the method asynchronously on the application's dispatcher, or on the current dispatcher if there is no application.
        /// </summary>
        /// <param name="method">The method.</param>
        /// <param name="args">The arguments.</param>
        public void BeginInvoke(System.Delegate method, params object[] args)
        {
            // Application.Current is null outside a running WPF application, for example in tests.
            // The fallback then uses the calling thread's dispatcher, and on a thread without a
            // message loop the work is queued but never runs.
            if (Application.Current != null)
            {
                _log?.Debug("Calling BeginInvoke on Application.Current...");
                // Returns immediately; exceptions from the method surface on the dispatcher
                // thread, not here.
                Application.Current.Dispatcher.BeginInvoke(method, args);
            }
            else
            {
                _log?.Debug("Calling BeginInvoke on Dispatcher.CurrentDispatcher...");
                System.Windows.Threading.Dispatcher.CurrentDispatcher.BeginInvoke(method, args);
            }
        }

        /// <summary>
        /// Runs the method asynchronously with the given priority on the application's dispatcher, or on the current dispatcher if there is no application.
        /// </summary>
        /// <param name="method">The method.</param>
        /// <param name="dispatcherPriority">The dispatcher priority.</param>
        /// <param name="args">The arguments.</param>
        public void BeginInvoke(System.Delegate method, DispatcherPriority dispatcherPriority, params object[] args)
        {
            // Same fallback rule as the overload without a priority.
            if (Application.Current != null)
            {
                _log?.Debug("Calling BeginInvoke on Application.Current...");
                Application.Current.Dispatcher.BeginInvoke(method, dispatcherPriority, args);
            }
            else
            {
                _log?.Debug("Calling BeginInvoke on Dispatcher.CurrentDispatcher...");
                System.Windows.Threading.Dispatcher.CurrentDispatcher.BeginInvoke(method, dispatcherPriority, args);
            }
        }

        /// <summary>
        /// Runs the callback synchronously on the application's dispatcher, or on the current dispatcher if there is no application.
        /// </summary>
        /// <param name="callback">The callback.</param>
        public void Invoke(System.Action callback)
        {
            // Blocks the caller until the callback has run. Calling it from a thread that the UI
            // thread is itself waiting on will deadlock.
            if (Application.Current != null)
            {
                _log?.Debug("Calling Invoke on Application.Current...");
                Application.Current.Dispatcher.Invoke(callback);
            }
            else
            {
                _log?.Debug("Calling Invoke on Dispatcher.CurrentDispatcher...");
                System.Windows.Threading.Dispatcher.CurrentDispatcher.Invoke(callback);
            }
        }

        /// <summary>
        /// Runs the callback synchronously with the given priority on the application's dispatcher, or on the current dispatcher if there is no application.
        /// </summary>
        /// <param name="callback">The callback.</param>
        /// <param name="dispatcherPriority">The dispatcher priority.</param>
        public void Invoke(System.Action callback, DispatcherPriority dispatcherPriority)
        {
            // Same fallback rule as above, with the callback queued at the given priority.
            if (Application.Current != null)
            {
                _log?.Debug("Calling Invoke on Application.Current...");
                Application.Current.Dispatcher.Invoke(callback, dispatcherPriority);
            }
            else
            {
                _log?.Debug("Calling Invoke on Dispatcher.CurrentDispatcher...");
                System.Windows.Threading.Dispatcher.CurrentDispatcher.Invoke(callback, dispatcherPriority);
            }
        }
    }
}
