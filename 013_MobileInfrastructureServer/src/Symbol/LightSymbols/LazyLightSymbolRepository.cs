/*
 * Fills the shared light symbol storage from the server's symbol list and reports when that has
 * happened. The request goes out through a lazy request sender. The response is stored and then
 * translated, but only once the translator is also ready, so whichever of the two arrives last
 * triggers the translation. A disconnect drops the stored response and the ready flag, which makes
 * any translation still running discard its result. Lookups read the storage directly, and
 * EnabledSymbols is a filtered view over the same storage.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Core.Container;
using Core.Protobuf.Server.Common;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Core.Tools.Threading;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Connection;
using Mobile.Domain.Repositories;
using Mobile.Domain.Repositories.Collections;
using Mobile.Domain.Repositories.Collections.Filtering;
using Mobile.Domain.Symbols;
using Mobile.Infrastructure.Server.Repositories.Lazy;
using Mobile.Infrastructure.Server.Translators;

namespace Mobile.Infrastructure.Server.Symbol.LightSymbols;

/// <summary>
/// Every light symbol of the trading account, kept in the shared light symbol storage. The list is
/// asked for only once LoadItemsIfNeeded is called, and again after each reconnect.
/// </summary>
[Export(typeof(ILazyLightSymbolRepository))]
public sealed class LazyLightSymbolRepository : ReadyStatusProviderBase, ILazyLightSymbolRepository
{
    private readonly ILazyRepositoryRequestSender _lazyRepositoryRequestSender;
    private readonly IFilteredRepositoryItemsCollection<ILightSymbol> _enabledSymbols;
    private readonly ILightSymbolStorage _lightSymbolStorage;
    private readonly ILightSymbolTranslator _lightSymbolTranslator;
    private readonly IServerCommunicator _serverCommunicator;
    /// <summary>
    /// The latest list received. It is null before the first one and after a disconnect, and its
    /// reference identity marks which translation run is still current.
    /// </summary>
    private ProtoLightSymbolListRes? _response;

    public LazyLightSymbolRepository(ILazyRepositoryRequestSenderFactory lazyRepositoryRequestSenderFactory,
        ILightSymbolStorage lightSymbolStorage, IFilteredRepositoryItemsCollectionFactory filteredRepositoryItemsCollectionFactory,
        IServerCommunicator serverCommunicator, ILightSymbolTranslator lightSymbolTranslator) : base(ThreadKind.Main)
    {
        _lightSymbolStorage = lightSymbolStorage;
        _serverCommunicator = serverCommunicator;
        _lightSymbolTranslator = lightSymbolTranslator;
        // The lambda builds a new request object every time the sender sends one.
        _lazyRepositoryRequestSender = lazyRepositoryRequestSenderFactory.Create(() => new ProtoLightSymbolListReq());
        // A filtered view over the storage's symbols that keeps only those whose IsEnabled is
        // true.
        _enabledSymbols = filteredRepositoryItemsCollectionFactory.Create<ILightSymbol>(_lightSymbolStorage.Symbols, new EnabledFilter());

        // The translator may become ready after the list has arrived; this subscription covers
        // that order.
        _lightSymbolTranslator.IsReadyChanged += TryToTranslateLightSymbols;
        _serverCommunicator.IsReadyChanged += OnCommunicatorIsReadyChanged;
        _serverCommunicator.RegisterCallback<ProtoLightSymbolListRes>(OnLightSymbolsReceived);
    }

    public IRepositoryItems<ILightSymbol> Symbols => _lightSymbolStorage.Symbols;

    public IRepositoryItems<ILightSymbol> EnabledSymbols => _enabledSymbols;

    public ILightSymbol? GetSymbolById(long symbolId) => _lightSymbolStorage.GetSymbolById(symbolId);

    public void LoadItemsIfNeeded()
    {
        // Whether a request actually goes out is up to the lazy request sender.
        _lazyRepositoryRequestSender.SendRequestIfNeeded();
    }

    /// <summary>
    /// Runs when the list arrives and when the translator becomes ready; a symbol whose translation
    /// fails is left out.
    /// </summary>
    private async void TryToTranslateLightSymbols()
    {
        // Copied to a local so the check after the await compares against the list this run began
        // with.
        var response = _response;
        if (!_lightSymbolTranslator.IsReady || response == null)
        {
            return;
        }

        // All symbols are translated concurrently, and Task.WhenAll keeps their order. An entry
        // that comes back null is dropped before storing.
        var translated = await Task.WhenAll(response.Symbol.Select(symbol =>
            _lightSymbolTranslator.Translate(symbol, PublicCancellationToken.None).HandleException()));

        // A newer list or a disconnect came in meanwhile: this one is stale.
        if (!ReferenceEquals(response, _response))
        {
            return;
        }

        // Symbols are only added or updated here, never removed, so symbols from an earlier list
        // remain in the storage.
        _lightSymbolStorage.AddOrUpdateRange(translated.Where(symbol => symbol != null));
        IsReady = true;
    }

    private void OnLightSymbolsReceived(ProtoLightSymbolListRes response, string cmdId)
    {
        // Replacing _response makes any translation still running for the previous list stale, so
        // its result is discarded.
        _response = response;
        TryToTranslateLightSymbols();
    }

    private void OnCommunicatorIsReadyChanged()
    {
        // Only the transition to disconnected is handled here; becoming ready causes no change in
        // this method.
        if (_serverCommunicator.IsReady)
        {
            return;
        }

        IsReady = false;
        // The storage is not cleared. Setting _response to null makes a translation in flight drop
        // its result, and IsReady stays false until a new list is translated.
        _response = null;
    }

    private sealed class EnabledFilter : IRepositoryItemsFilter<ILightSymbol>
    {
        /// <summary>
        /// The filter's rule never changes, so this class never raises Changed.
        /// </summary>
        public bool MatchesTheFilter(ILightSymbol item) => item.IsEnabled;

        public event Action? Changed;
    }

    public void Dispose()
    {
        _lightSymbolTranslator.IsReadyChanged -= TryToTranslateLightSymbols;
        _serverCommunicator.IsReadyChanged -= OnCommunicatorIsReadyChanged;
        _serverCommunicator.UnregisterCallback<ProtoLightSymbolListRes>(OnLightSymbolsReceived);
        // The sender and the filtered view are created in the constructor and owned by this
        // repository, so both are disposed here.
        _lazyRepositoryRequestSender.Dispose();
        _enabledSymbols.Dispose();
    }
}
