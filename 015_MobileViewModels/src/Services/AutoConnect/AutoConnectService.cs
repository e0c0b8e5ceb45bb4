using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Mobile.Domain.CId;
using Mobile.Domain.CId.Authentication;
using Mobile.Domain.Connection;

namespace Mobile.ViewModels.Services.AutoConnect;

/// <summary>
/// Signs in to the account server again with the stored token when the user chose to stay signed in: at the start
/// and after a lost connection (not a sign-out). While a pause is held, Connect waits for it to end; a failed sign-in
/// is reported through LoginFailed.
/// </summary>
[Export(InstanceKind.Singleton, typeof(IAutoConnectService))]
public sealed class AutoConnectService : IAutoConnectService
{
    private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(AutoConnectService));

    private readonly ICIdLoginPersistenceService _cIdLoginPersistenceService;
    private readonly IConnectionManager _connectionManager;
    private readonly object _sync = new();
    private int _pauseCount;
    private TaskCompletionSource<object> _resumed = CreateCompleted();

    public AutoConnectService(IConnectionManager connectionManager, ICIdLoginPersistenceService cIdLoginPersistenceService)
    {
        _connectionManager = connectionManager;
        _cIdLoginPersistenceService = cIdLoginPersistenceService;
        _connectionManager.CId.ConnectionLost += OnConnectionLost;
    }

    public event Action<Error> LoginFailed;

    public async Task Connect()
    {
        Task resumed;
        lock (_sync)
        {
            resumed = _resumed.Task;
        }

        await resumed;

        if (_connectionManager.CId.Status.Value.State != CIdMainConnectionState.Disconnected
            || !_cIdLoginPersistenceService.IsAutoLoginNeededOnStart
            || !_cIdLoginPersistenceService.TryGetAuthToken(out var authToken))
        {
            return;
        }

        _logger.Info("Connect with the stored token");
        var result = await _connectionManager.LoginToCId(authToken);
        if (!result.Succeed)
        {
            LoginFailed?.Invoke(result.Error);
        }
    }

    private async void OnConnectionLost()
    {
        // Raised while the connection is still being torn down: the new sign-in starts after that.
        await Task.Yield();
        await Connect();
    }

    public IDisposable Pause()
    {
        lock (_sync)
        {
            if (_pauseCount++ == 0)
            {
                _resumed = new TaskCompletionSource<object>(TaskCreationOptions.RunContinuationsAsynchronously);
            }
        }

        return new PauseHandle(this);
    }

    private void Resume()
    {
        lock (_sync)
        {
            if (--_pauseCount == 0)
            {
                _resumed.TrySetResult(null);
            }
        }
    }

    private static TaskCompletionSource<object> CreateCompleted()
    {
        var completed = new TaskCompletionSource<object>();
        completed.SetResult(null);
        return completed;
    }

    private sealed class PauseHandle(AutoConnectService owner) : IDisposable
    {
        private int _isDisposed;

        public void Dispose()
        {
            if (Interlocked.Exchange(ref _isDisposed, 1) == 0)
            {
                owner.Resume();
            }
        }
    }
}
