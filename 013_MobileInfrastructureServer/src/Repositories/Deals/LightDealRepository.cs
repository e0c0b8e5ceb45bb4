using System.Linq;
using Core.Container;
using Core.Tools.Extensions;
using Core.Tools.Threading;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Connection;
using Mobile.Domain.Deals;
using Mobile.Domain.Repositories.Collections;
using Mobile.Domain.Trading.Deals;

namespace Mobile.Infrastructure.Server.Repositories.Deals;

/// <summary>
/// The closing deals of the trading session: it is ready while the trading connection is, and each
/// deal that closes (part of) a position is added as it is executed and raised through Received. A
/// lost connection clears it. Earlier history is not loaded here: no request for the closing-deal
/// list exists yet, so <see cref="IsLoading"/> stays false.
/// </summary>
[Export(InstanceKind.Singleton, typeof(ILightDealRepository))]
public sealed class LightDealRepository : ReadyStatusProviderBase, ILightDealRepository, IDisposable
{
    private readonly IServerCommunicator _serverCommunicator;
    private readonly IDealProtoExecutionEventSubscription _dealProtoExecutionEventSubscription;
    private readonly RepositoryItemsCollection<IClosingLightDeal> _items = new RepositoryItemsCollection<IClosingLightDeal>(ThreadKind.Main);

    public LightDealRepository(IServerCommunicator serverCommunicator, IDealProtoExecutionEventSubscription dealProtoExecutionEventSubscription)
        : base(ThreadKind.Main)
    {
        _serverCommunicator = serverCommunicator;
        _dealProtoExecutionEventSubscription = dealProtoExecutionEventSubscription;

        _dealProtoExecutionEventSubscription.Received += OnReceived;
        _serverCommunicator.IsReadyChanged += OnServerCommunicatorIsReadyChanged;
        _dealProtoExecutionEventSubscription.Activate();
        IsReady = _serverCommunicator.IsReady;
    }

    public IRepositoryItems<IClosingLightDeal> Items => _items;

    public bool IsLoading => false;

    /// <summary>
    /// Nothing is loaded, so loading never changes.
    /// </summary>
    public event Action IsLoadingChanged { add { } remove { } }

    public event Action<IClosingLightDeal> Received;

    private void OnServerCommunicatorIsReadyChanged()
    {
        if (_serverCommunicator.IsReady)
        {
            IsReady = true;
            return;
        }

        // Disconnected: the deals belong to a session that is gone.
        IsReady = false;
        _items.Clear();
    }

    private void OnReceived(IClosingLightDeal closingLightDeal)
    {
        // A partial close and the final close are different deals; the same deal is kept once.
        if (_items.Any(d => d.Id == closingLightDeal.Id))
        {
            return;
        }

        _items.Add(closingLightDeal);
        Received.Raise(closingLightDeal);
    }

    public void Dispose()
    {
        _dealProtoExecutionEventSubscription.Received -= OnReceived;
        _serverCommunicator.IsReadyChanged -= OnServerCommunicatorIsReadyChanged;
        _dealProtoExecutionEventSubscription.Suspend();
    }
}
