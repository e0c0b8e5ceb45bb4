/*
 * Turns a token-refresh notification into a Refreshed event raised through the main-thread
 * dispatcher, so handlers such as PushTokenReceiver's, which assert the main thread, run there;
 * with no subscribers nothing is invoked.
 */
using System;
using Core.Container;
using Core.Tools.Threading.Dispatcher;

namespace Mobile.Infrastructure.Pushes.Token
{
    [Export(InstanceKind.SingleInstancePerApplication, typeof(IPushTokenRefreshEventSource), typeof(PushTokenRefreshEventSource))]
    public class PushTokenRefreshEventSource : IPushTokenRefreshEventSource
    {
        private readonly IMainThreadDispatcher _mainThreadDispatcher;

        public PushTokenRefreshEventSource(IMainThreadDispatcher mainThreadDispatcher)
        {
            _mainThreadDispatcher = mainThreadDispatcher;
        }

        public event Action Refreshed;

        public void OnTokenRefresh()
        {
            _mainThreadDispatcher.RunAsyncOnMainThread(() =>
            {
                Refreshed?.Invoke();
            });
        }
    }
}
