/*
 * Keeps the bonus deposits and withdrawals of the trading session in a repository collection. The
 * constructor hooks the communicator's readiness and loads at once if the communicator is already
 * ready. Every later readiness change empties the collection and, if the communicator is ready
 * again, loads anew. Load asks for the whole history in one request, OnLoaded adds the translated
 * records, and the completion callback ends loading and marks the repository ready.
 */
using System.Linq;
using Core.Container;
using Core.Protobuf.Server.Common;
using Core.Tools.Extensions;
using Mobile.Domain.Bonuses;
using Mobile.Domain.Connection;
using Mobile.Domain.Connection.Promises;
using Mobile.Domain.Promises;
using Mobile.Domain.Repositories.Collections;

namespace Mobile.Infrastructure.Server.Repositories.Bonuses;

/// <summary>
/// The bonus history of the current trading account: loaded whole each time the trading
/// connection becomes ready, and cleared when it is lost. Ready once a load has finished.
/// </summary>
[Export(InstanceKind.Singleton, typeof(IBonusTransactionRepository))]
public sealed class BonusTransactionRepository : IBonusTransactionRepository, IDisposable
{
    private readonly IBonusTransactionTranslator _translator;
    private readonly IServerCommunicator _serverCommunicator;
    private readonly IRepositoryItemsCollection<IBonusTransaction> _items;
    private bool _isLoading;
    private bool _isReady;

    public BonusTransactionRepository(IServerCommunicator serverCommunicator, IBonusTransactionTranslator translator,
        IRepositoryItemsCollectionFactory repositoryItemsCollectionFactory)
    {
        _serverCommunicator = serverCommunicator;
        _translator = translator;
        _items = repositoryItemsCollectionFactory.Create<IBonusTransaction>();
        // Subscribed before the IsReady check, so a readiness change after construction still
        // triggers a load; the check covers a connection that was ready already.
        _serverCommunicator.IsReadyChanged += OnServerCommunicatorIsReadyChanged;
        if (_serverCommunicator.IsReady)
        {
            Load();
        }
    }

    public IRepositoryItems<IBonusTransaction> Items => _items;

    public bool IsLoading
    {
        get => _isLoading;
        private set
        {
            // The setters raise their event only on a real change, so assigning the same value
            // again raises nothing.
            if (_isLoading == value)
                return;

            _isLoading = value;
            IsLoadingChanged.Raise();
        }
    }

    public bool IsReady
    {
        get => _isReady;
        private set
        {
            if (_isReady == value)
                return;

            _isReady = value;
            IsReadyChanged.Raise();
        }
    }

    public event Action IsLoadingChanged;
    public event Action IsReadyChanged;

    private void OnServerCommunicatorIsReadyChanged()
    {
        // Another account or session: its bonuses are loaded afresh.
        _items.Clear();
        // Readiness drops on every change, including the change to ready, and returns only when
        // the new load completes.
        IsReady = false;
        if (_serverCommunicator.IsReady)
        {
            Load();
        }
    }

    private void Load()
    {
        IsLoading = true;
        var request = new ProtoBonusHistoryListReq();
        // The range runs from the Unix epoch to one day after the current UTC time, so it spans
        // the whole history up to now.
        request.SetFrom(DateTime.UnixEpoch);
        request.SetTo(DateTime.UtcNow.AddDays(1));
        _serverCommunicator
            .SendRequestAsPromise(request)
            .OnSuccess(OnLoaded)
            .OnCompleted(_ =>
            {
                // Loading ends and readiness is set here, in the completion callback, not in
                // OnLoaded.
                IsLoading = false;
                IsReady = true;
            });
    }

    private void OnLoaded(PromiseResultWithResponse response)
    {
        // Records whose Id is already stored are skipped. The check looks only at stored items, so
        // two records with the same Id in one response are both added. The cast assumes the answer
        // is a bonus history response.
        var loaded = ((ProtoBonusHistoryListRes)response.Response.NotNull()).BonusDepositWithdraw
            .Select(_translator.ToDomain)
            .Where(bonus => _items.All(item => item.Id != bonus.Id))
            .ToList();
        _items.AddRange(loaded);
    }

    public void Dispose()
    {
        // Only the readiness subscription is removed; a request already sent still reaches
        // OnLoaded.
        _serverCommunicator.IsReadyChanged -= OnServerCommunicatorIsReadyChanged;
    }
}
