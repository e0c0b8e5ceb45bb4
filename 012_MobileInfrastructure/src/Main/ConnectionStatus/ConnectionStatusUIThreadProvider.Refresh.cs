using Core.Tools.Threading.Asserts;
using Core.Tools.Threading.Dispatcher;

namespace Mobile.Infrastructure.Main.ConnectionStatus;

public partial class ConnectionStatusUIThreadProvider
{
    /// <summary>
    /// Runs on the main thread: takes the current values and follows their changes from then on.
    /// </summary>
    private void Initialize()
    {
        ThreadAssert.IsMain();

        _connectionStatusTypeValueSource.Invalidated += Refresh;
        _serverConnectionStatusProvider.IsReadyChanged += Refresh;
        Refresh();
    }

    /// <summary>
    /// Copies both values under the lock on the main thread, then tells listeners on the UI thread.
    /// </summary>
    private void Refresh()
    {
        var connectionStatus = _connectionStatusTypeValueSource.Value;
        var isServerConnected = _serverConnectionStatusProvider.IsReady;

        lock (_lockObject)
        {
            if (_connectionStatus == connectionStatus && _isServerConnected == isServerConnected)
            {
                return;
            }

            _connectionStatus = connectionStatus;
            _isServerConnected = isServerConnected;
        }

        _uiThreadDispatcher.ExecuteAsync(() => Changed?.Invoke(), nameof(ConnectionStatusUIThreadProvider) + ".Changed");
    }
}
