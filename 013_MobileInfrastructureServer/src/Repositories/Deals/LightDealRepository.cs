using System.Linq;
using Core.Container;
using Core.Tools.Extensions;
using Core.Tools.Cancellation;
using Core.Tools.Tasks;
using Core.Tools.Threading;
using Core.Tools.Threading.Dispatcher;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Connection;
using Mobile.Domain.Deals;
using Mobile.Domain.Repositories.Collections;
using Mobile.Domain.Trading.Deals;

namespace Mobile.Infrastructure.Server.Repositories.Deals;

/// <summary>
/// The closing deals of the trading session: it is ready while the trading connection is, and each
/// deal that closes (part of) a position is added as it is executed and raised through Received. A
/// lost connection clears it. Once connected it loads the account's earlier closing deals (all the
/// history) into the items, raising no Received for them, loading meanwhile.
/// </summary>
[Export(InstanceKind.Singleton, typeof(ILightDealRepository))]
public sealed class LightDealRepository : ReadyStatusProviderBase, ILightDealRepository, IDisposable
{
    private readonly IServerCommunicator _serverCommunicator;
    private readonly IDealProtoExecutionEventSubscription _dealProtoExecutionEventSubscription;
    private readonly IClosingLightDealItemSource _closingLightDealItemSource;
    private readonly IMainThreadDispatcher _mainThreadDispatcher;
    private bool _isLoading;
    private readonly RepositoryItemsCollection<IClosingLightDeal> _items = new RepositoryItemsCollection<IClosingLightDeal>(ThreadKind.Main);

    public LightDealRepository(IServerCommunicator serverCommunicator, IDealProtoExecutionEventSubscription dealProtoExecutionEventSubscription,
        IClosingLightDealItemSource closingLightDealItemSource, IMainThreadDispatcher mainThreadDispatcher)
        : base(ThreadKind.Main)
    {
        _serverCommunicator = serverCommunicator;
        _dealProtoExecutionEventSubscription = dealProtoExecutionEventSubscription;
        _closingLightDealItemSource = closingLightDealItemSource;
        _mainThreadDispatcher = mainThreadDispatcher;

        _dealProtoExecutionEventSubscription.Received += OnReceived;
        _serverCommunicator.IsReadyChanged += OnServerCommunicatorIsReadyChanged;
        _dealProtoExecutionEventSubscription.Activate();
        IsReady = _serverCommunicator.IsReady;
        if (IsReady)
        {
            LoadHistory();
        }
    }

    public IRepositoryItems<IClosingLightDeal> Items => _items;

    public bool IsLoading => _isLoading;

    public event Action IsLoadingChanged;

    public event Action<IClosingLightDeal> Received;

    private void OnServerCommunicatorIsReadyChanged()
    {
        if (_serverCommunicator.IsReady)
        {
            IsReady = true;
            LoadHistory();
            return;
        }

        // Disconnected: the deals belong to a session that is gone.
        IsReady = false;
        _items.Clear();
    }

    private async void LoadHistory()
    {
        SetIsLoading(true);
        var result = await _closingLightDealItemSource.LoadAsync(DateTime.UnixEpoch, DateTime.UtcNow, PublicCancellationToken.None);
        await _mainThreadDispatcher.RunAsyncOnMainThread(() =>
        {
            if (result is Ok<IReadOnlyCollection<IClosingLightDeal>> { Value: var deals })
            {
                // The history fills the items alone: Received tells of the deals that close meanwhile.
                _items.AddRange(deals.Where(deal => _items.All(d => d.Id != deal.Id)));
            }

            SetIsLoading(false);
        });
    }

    private void SetIsLoading(bool isLoading)
    {
        _isLoading = isLoading;
        IsLoadingChanged.Raise();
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
