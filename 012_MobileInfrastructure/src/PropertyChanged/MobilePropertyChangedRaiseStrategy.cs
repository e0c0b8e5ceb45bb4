/*
 * Raises property-change notifications by handing each handler call to the UI-thread dispatcher at
 * high priority. Subscribers therefore run on the UI thread, whichever thread changed the
 * property.
 */
using System.Threading;
using System.ComponentModel;
using Core.Container;
using Core.Tools.NotifyPropertyChanged;
using Core.Tools.Threading.Dispatcher;

namespace Mobile.Infrastructure.PropertyChanged
{
	[Export(InstanceKind.Singleton, typeof(INotifyPropertyChangedRaiseStrategy))]
	public class MobilePropertyChangedRaiseStrategy : INotifyPropertyChangedRaiseStrategy
	{
		private readonly IUIThreadDispatcher _uiThreadDispatcher;

		public MobilePropertyChangedRaiseStrategy(IUIThreadDispatcher uiThreadDispatcher)
		{
			_uiThreadDispatcher = uiThreadDispatcher;
		}

		public void Raise(PropertyChangedEventHandler handler, INotifyPropertyChanged obj, PropertyChangedEventArgs args)
		{
			// A null handler means nobody is subscribed, so nothing is dispatched. The delegate
			// passed in is captured by the lambda, so later changes to subscriptions do not affect
			// this raise.
			if (handler == null)
				return;

			var priority = DispatcherPriority.High;
			var token = CancellationToken.None;

			// The second argument labels the operation "MobilePropertyChangedRaiseStrategy.Raise".
			// CancellationToken.None means this path never cancels the queued call.
			_uiThreadDispatcher.ExecuteAsync(() => handler(obj, args), $"{nameof(MobilePropertyChangedRaiseStrategy)}.{nameof(Raise)}", priority, token);
		}
	}
}
