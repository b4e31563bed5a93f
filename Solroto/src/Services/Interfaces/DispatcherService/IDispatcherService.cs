using System;
using System.Windows.Threading;

namespace Solroto.Services.Interfaces.DispatcherService
{
	/// <summary>
	/// Dispatcher-style calls: BeginInvoke queues a delegate with arguments without waiting, Invoke
	/// runs an Action; overloads add a DispatcherPriority.
	/// </summary>
	public interface IDispatcherService
	{
		void BeginInvoke(Delegate method, params object[] args);

		void BeginInvoke(Delegate method, DispatcherPriority dispatcherPriority, params object[] args);

		void Invoke(Action callback);

		void Invoke(Action callback, DispatcherPriority dispatcherPriority);
	}
}
