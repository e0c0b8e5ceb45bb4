using Core.Container;
using Core.Protobuf.Server.Common;
using Core.Tools.Cancellation;
using Core.Tools.Threading.Dispatcher;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Connection;
using Mobile.Domain.Promises;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.MarketDepth;
using Mobile.Infrastructure.Server.Repositories.MarketDepth.Storage;

namespace Mobile.Infrastructure.Server.Repositories.MarketDepth;

/// <summary>
/// The order books the trading server streams as depth events, kept per symbol and side in the depth storage.
/// Ready while the trading connection is; when it drops, every book is emptied, since the server sends
/// the whole book again after the next subscription.
/// </summary>
[Export(InstanceKind.Singleton, typeof(IMarketDepthRepository))]
public sealed class MarketDepthRepository : ReadyStatusWrapper, IMarketDepthRepository
{
    private readonly IServerCommunicator _serverCommunicator;
    private readonly IMarketDepthModelStorage _storage;
    private readonly Lazy<ISymbolRepository> _symbolRepository;
    private readonly HashSet<long> _symbolIdsWithDepth = new();

    public MarketDepthRepository(
        IServerCommunicator serverCommunicator,
        IMarketDepthModelStorage storage,
        Lazy<ISymbolRepository> symbolRepository,
        IMainThreadDispatcher mainThreadDispatcher)
        : base(serverCommunicator)
    {
        _serverCommunicator = serverCommunicator;
        _storage = storage;
        _symbolRepository = symbolRepository;

        NotReady += OnNotReady;
        mainThreadDispatcher.TryExecuteSyncOrSchedule(
            () => _serverCommunicator.RegisterCallback<ProtoDepthEvent>(OnDepthEventReceived),
            nameof(MarketDepthRepository) + ".Ctor");
    }

    public IMarketDepthModel GetMarketDepthForSymbol(ISymbol symbol, MarketDepthQuoteType marketDepthQuoteType)
    {
        return _storage.GetMarketDepthForSymbol(symbol, marketDepthQuoteType);
    }

    private void OnDepthEventReceived(ProtoDepthEvent depthEvent, string cmdId)
    {
        // Lookups of held symbols answer at once, so events are applied in arrival order.
        _symbolRepository.Value
            .GetSymbolModelById(depthEvent.SymbolId, PublicCancellationToken.None)
            .OnSuccess(result =>
            {
                _symbolIdsWithDepth.Add(depthEvent.SymbolId);
                _storage.UpdateMarketDepth(result.SymbolModel, depthEvent);
            });
    }

    /// <summary>
    /// Empties the books in place (rather than dropping them), so the models already handed out stay live.
    /// </summary>
    private void OnNotReady()
    {
        foreach (var symbolId in _symbolIdsWithDepth)
        {
            _storage.ClearMarketDepthForSymbolId(symbolId);
        }

        _symbolIdsWithDepth.Clear();
    }

    public override void Dispose()
    {
        NotReady -= OnNotReady;
        _serverCommunicator.UnregisterCallback<ProtoDepthEvent>(OnDepthEventReceived);
        base.Dispose();
    }
}
