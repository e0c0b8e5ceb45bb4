/*
 * Keeps a connection status and a server-connected flag that any thread can read, with each read
 * taken under one shared lock. The constructor must run on the UI thread. It stores the value
 * source, the server status provider and the UI dispatcher, then queues Initialize on the
 * main-thread dispatcher at high priority instead of calling it inline.
 */
using System;
using Core.Container;
using Core.Tools.Threading.Asserts;
using Core.Tools.Threading.Dispatcher;
using Mobile.Domain.Connection;
using Mobile.ViewModels.Controls.ActionBar;

namespace Mobile.Infrastructure.Main.ConnectionStatus;

[Export(InstanceKind.Single, typeof(IConnectionStatusUIThreadProvider))]
public partial class ConnectionStatusUIThreadProvider : IConnectionStatusUIThreadProvider
{
    readonly IConnectionStatusTypeValueSource _connectionStatusTypeValueSource;
    readonly IServerConnectionStatusProvider _serverConnectionStatusProvider;
    readonly IUIThreadDispatcher _uiThreadDispatcher;
    /// <summary>
    /// Guards both status fields so that every getter reads under the same lock.
    /// </summary>
    readonly object _lockObject = new object();
    ConnectionStatusType _connectionStatus;
    bool _isServerConnected;

    public ConnectionStatusUIThreadProvider(
        IConnectionStatusTypeValueSource connectionStatusTypeValueSource,
        IServerConnectionStatusProvider serverConnectionStatusProvider,
        IMainThreadDispatcher mainThreadDispatcher,
        IUIThreadDispatcher uiThreadDispatcher)
    {
        // Checks that construction happens on the UI thread.
        ThreadAssert.IsUI();
        _connectionStatusTypeValueSource = connectionStatusTypeValueSource;
        _serverConnectionStatusProvider = serverConnectionStatusProvider;
        _uiThreadDispatcher = uiThreadDispatcher;

        // Initialize runs later, so until the fields are assigned the getters return the enum
        // default and false; the label names the queued work item.
        mainThreadDispatcher.ExecuteAsync(Initialize, nameof(ConnectionStatusUIThreadProvider) + "." + nameof(Initialize), DispatcherPriority.High);
    }
    public ConnectionStatusType ConnectionStatus
    {
        get
        {
            lock (_lockObject)
            {
                return _connectionStatus;
            }
        }
    }
    public bool IsServerConnected
    {
        get
        {
            lock (_lockObject)
            {
                return _isServerConnected;
            }
        }
    }
    /// <summary>
    /// Nullable, so it stays null while no handler is attached.
    /// </summary>
    public event Action? Changed;
}
