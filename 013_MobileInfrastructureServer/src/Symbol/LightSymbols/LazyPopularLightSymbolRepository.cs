/*
 * Loads the popular light symbols from the server on demand and merges them into the shared light
 * symbol storage. LoadPopularSymbolsIfNeeded asks the lazy sender for a favorite-light-symbols
 * request, and the registered callback keeps the response. Once a response is held and the
 * translator is ready, each proto symbol is translated concurrently and written to storage.
 * EnabledSymbols is a filtered collection over the storage's symbols that passes only symbols in
 * popular markets that are enabled. Readiness turns on after a translation pass and is reset,
 * together with the held response, when the server communicator stops being ready.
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

[Export(typeof(ILazyPopularLightSymbolRepository))]
public sealed class LazyPopularLightSymbolRepository : ReadyStatusProviderBase, ILazyPopularLightSymbolRepository
{
    private readonly ILazyRepositoryRequestSender _lazyRepositoryRequestSender;
    private readonly IFilteredRepositoryItemsCollection<ILightSymbol> _lightSymbols;
    private readonly ILightSymbolStorage _lightSymbolStorage;
    private readonly ILightSymbolTranslator _lightSymbolTranslator;
    private readonly IServerCommunicator _serverCommunicator;
    /// <summary>
    /// Last received response, null until one arrives and again after the communicator drops;
    /// translation needs both this and a ready translator, whichever comes last.
    /// </summary>
    private ProtoFavoriteLightSymbolsRes? _response;

    public LazyPopularLightSymbolRepository(ILazyRepositoryRequestSenderFactory lazyRepositoryRequestSenderFactory,
        ILightSymbolStorage lightSymbolStorage, IFilteredRepositoryItemsCollectionFactory filteredRepositoryItemsCollectionFactory,
        IServerCommunicator serverCommunicator, ILightSymbolTranslator lightSymbolTranslator) : base(ThreadKind.Main)
    {
        _lightSymbolStorage = lightSymbolStorage;
        _serverCommunicator = serverCommunicator;
        _lightSymbolTranslator = lightSymbolTranslator;
        // The sender gets a factory that builds an empty request; it decides for itself whether a
        // request is actually sent.
        _lazyRepositoryRequestSender = lazyRepositoryRequestSenderFactory.Create<ProtoFavoriteLightSymbolsReq>(() => new ProtoFavoriteLightSymbolsReq());
        // Built over the storage's own Symbols collection with PopularMarketsFilter, so it can
        // only hold symbols that are both in popular markets and enabled.
        _lightSymbols =
            filteredRepositoryItemsCollectionFactory.Create<ILightSymbol>(_lightSymbolStorage.Symbols, new PopularMarketsFilter());
        
        EnabledSymbols = _lightSymbols;

        // Covers a response that arrived before the translator was ready: it is translated as soon
        // as the translator reports readiness.
        _lightSymbolTranslator.IsReadyChanged += TryToTranslateLightSymbols;
        _serverCommunicator.IsReadyChanged += OnCommunicatorIsReadyChanged;
        _serverCommunicator.RegisterCallback<ProtoFavoriteLightSymbolsRes>(OnLightSymbolsReceived);
    }

    public IRepositoryItems<ILightSymbol> EnabledSymbols { get; }

    public void LoadPopularSymbolsIfNeeded()
    {
        _lazyRepositoryRequestSender.SendRequestIfNeeded();
    }

    /// <summary>
    /// Entered from both the response callback and translator readiness, and does work only when
    /// both are satisfied; translations run in parallel into a thread-safe bag and null results are
    /// skipped, so IsReady becomes true even if no symbol translated.
    /// </summary>
    private async void TryToTranslateLightSymbols()
    {
        if (!_lightSymbolTranslator.IsReady || _response == null)
        {
            return;
        }

        var bag = new System.Collections.Concurrent.ConcurrentBag<ILightSymbol>();

        await Task.WhenAll(_response.Symbol.Select(async symbol =>
        {
            ILightSymbol? lightSymbol = await _lightSymbolTranslator.Translate(symbol, PublicCancellationToken.None)
                .HandleException();

            if (lightSymbol is not null)
            {
                bag.Add(lightSymbol);
            }
        }));

        // AddOrUpdate updates the stored symbol with the same Id in place or adds a new one, so
        // repeated responses do not create duplicates.
        foreach (ILightSymbol lightSymbol in bag)
        {
            _lightSymbolStorage.AddOrUpdate(lightSymbol);
        }

        IsReady = true;
    }

    private void OnLightSymbolsReceived(ProtoFavoriteLightSymbolsRes protoFavoriteLightSymbolsRes, string cmdId)
    {
        _response = protoFavoriteLightSymbolsRes;
        TryToTranslateLightSymbols();
    }

    /// <summary>
    /// Only the switch to not ready matters; dropping the held response stops an old response from
    /// being translated again when the translator's readiness changes.
    /// </summary>
    private void OnCommunicatorIsReadyChanged()
    {
        if (_serverCommunicator.IsReady)
        {
            return;
        }

        IsReady = false;
        _response = null;
    }
    
    private sealed class PopularMarketsFilter : IRepositoryItemsFilter<ILightSymbol>
    {
        /// <summary>
        /// A symbol passes only when both flags are true.
        /// </summary>
        public bool MatchesTheFilter(ILightSymbol item)
        {
            return item.IsInPopularMarkets && item.IsEnabled;
        }
        
        public event Action? Changed;
    }

    /// <summary>
    /// Detaches the three subscriptions and disposes the filtered collection; the injected storage
    /// is left alone.
    /// </summary>
    public void Dispose()
    {
        _lightSymbolTranslator.IsReadyChanged -= TryToTranslateLightSymbols;
        _serverCommunicator.IsReadyChanged -= OnCommunicatorIsReadyChanged;
        _serverCommunicator.UnregisterCallback<ProtoFavoriteLightSymbolsRes>(OnLightSymbolsReceived);
        _lightSymbols.Dispose();
    }
}
