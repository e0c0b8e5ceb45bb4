/*
 * Exposes a task that completes once the network state is anything other than NotConnected. Each
 * Changed event either completes the current task or, on NotConnected, replaces it with a new
 * pending one, so anything that reads BecomesConnected after a disconnect waits for the next
 * connection.
 */
using System.Threading.Tasks;
using Core.Container;
using JetBrains.Annotations;
using Mobile.Domain.Network;

namespace Mobile.Infrastructure.Network
{
    [Export(InstanceKind.Shared, typeof(INetworkStateBecomesConnectedProvider))]
    public class NetworkStateBecomesConnectedProvider : INetworkStateBecomesConnectedProvider
    {
        private readonly INetworkStateProvider _networkStateProvider;
        private TaskCompletionSource<object?> _taskCompletionSource = new();

        public NetworkStateBecomesConnectedProvider([NotNull] INetworkStateProvider networkStateProvider)
        {
            _networkStateProvider = networkStateProvider;

            _networkStateProvider.Changed += CompleteTaskIfConnected;
            // Evaluated once at construction, so an already connected network yields a completed
            // task immediately.
            CompleteTaskIfConnected();
        }

        public Task BecomesConnected => _taskCompletionSource.Task;

        private void CompleteTaskIfConnected()
        {
            if (_networkStateProvider.NetworkState == NetworkState.NotConnected)
            {
                _taskCompletionSource = new TaskCompletionSource<object?>();
            }
            else
            {
                _taskCompletionSource.TrySetResult(null);
            }
        }

        public void Dispose()
        {
            _networkStateProvider.Changed -= CompleteTaskIfConnected;
        }
    }
}
