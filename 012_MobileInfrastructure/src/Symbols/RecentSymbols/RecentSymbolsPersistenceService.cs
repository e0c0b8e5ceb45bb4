/*
 * Keeps the recent symbol names of the current broker inside the current user's memento, which is
 * supplied by the base class. When account info updates or the user memento changes, it selects or
 * creates that broker's list and raises SymbolsUpdated. Setting Symbols or calling Add changes the
 * list under a lock, requests a save of the whole RecentSymbolsPerCtidMemento, and raises
 * SymbolsUpdated.
 */
using Core.Container;
using Core.Tools.Extensions;
using Mobile.Domain.Account;
using Mobile.Domain.Connection;
using Mobile.Domain.Persistence;
using Mobile.Domain.Persistence.Initialization;
using Mobile.Domain.Symbols.RecentSymbols;

namespace Mobile.Infrastructure.Symbols.RecentSymbols;

[Export(typeof(IRecentSymbolsPersistenceService), InstanceKind.Single)]
public class RecentSymbolsPersistenceService : PerCtidPersistenceServiceBase<RecentSymbolsPerBrokerMemento>, IRecentSymbolsPersistenceService
{
    private readonly IPersistenceService _persistenceService;
    private readonly ITradingAccountInfoRepository _tradingAccountInfoRepository;
    /// <summary>
    /// Null forces the next SetCurrentMemento call to select a list again.
    /// </summary>
    private string? _currentBrokerName;
    /// <summary>
    /// Until a broker name is known this list belongs to no broker entry, so edits made before then
    /// are not kept in the saved memento.
    /// </summary>
    private RecentSymbolsMemento _currentMemento = new();

    public RecentSymbolsPersistenceService(
        RecentSymbolsPerCtidMemento recentSymbolsPerCtidMemento,
        ICIdMainConnectionStatusProvider cIdMainConnectionStatusProvider,
        IMementoFactory mementoFactory,
        ITradingAccountInfoRepository tradingAccountInfoRepository,
        IPersistenceService persistenceService)
        : base(recentSymbolsPerCtidMemento, cIdMainConnectionStatusProvider, mementoFactory)
    {
        _tradingAccountInfoRepository = tradingAccountInfoRepository;
        _tradingAccountInfoRepository.TradingAccountInfo.Updated += SetCurrentMemento;
        _persistenceService = persistenceService;
        SetCurrentMemento();
    }

    public IReadOnlyCollection<string> Symbols
    {
        get => _currentMemento.Symbols;
        set
        {
            lock (_currentMemento.Symbols)
            {
                _currentMemento.Symbols.Clear();
                _currentMemento.Symbols.AddRange(value);
            }

            // The save is started but not awaited, so SymbolsUpdated fires before the write
            // completes.
            _persistenceService.SaveMementoByTypeAsync(typeof(RecentSymbolsPerCtidMemento));
            SymbolsUpdated.Raise();
        }
    }

    public event Action? SymbolsUpdated;

    /// <summary>
    /// Moves a symbol to the front without duplicating it. For example, [A, B, C] with Add(C)
    /// becomes [C, A, B]. The list length is not capped here.
    /// </summary>
    public void Add(string symbol)
    {
        lock (_currentMemento.Symbols)
        {
            _currentMemento.Symbols.Remove(symbol);
            _currentMemento.Symbols.Insert(0, symbol);
        }

        _persistenceService.SaveMementoByTypeAsync(typeof(RecentSymbolsPerCtidMemento));
        SymbolsUpdated.Raise();
    }

    protected override void OnMementoForCurrentUserChanged()
    {
        // Clearing the broker name makes the same broker be looked up again in the new user's
        // memento.
        _currentBrokerName = null;
        SetCurrentMemento();
    }

    private void SetCurrentMemento()
    {
        var currentBrokerName = _tradingAccountInfoRepository?.TradingAccountInfo?.BrokerName;

        if (currentBrokerName == null || currentBrokerName == _currentBrokerName)
            return;

        _currentBrokerName = currentBrokerName;

        // On a miss, TryGetValue sets the field to null, so a new list is created and registered
        // under the broker name.
        if (!MementoForCurrentUser.Items.TryGetValue(currentBrokerName, out _currentMemento))
        {
            _currentMemento = new RecentSymbolsMemento();
            MementoForCurrentUser.Items.Add(currentBrokerName, _currentMemento);
        }

        SymbolsUpdated.Raise();
    }

    public override void Dispose()
    {
        base.Dispose();
        _tradingAccountInfoRepository.TradingAccountInfo.Updated -= SetCurrentMemento;
    }
}
