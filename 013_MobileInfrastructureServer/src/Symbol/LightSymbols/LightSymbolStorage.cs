/*
 * Keeps the one collection of light symbols that other components read and write, with an Id-keyed
 * map over it for lookups. Every method and the Symbols getter assert the main thread. Adding a
 * symbol whose Id already exists updates the stored instance instead of inserting a second one, so
 * references held elsewhere stay valid. Each authentication clears the collection, and the map
 * follows through its Cleared subscription.
 */
using System.Collections.Generic;
using Core.Container;
using Core.Tools.Threading.Asserts;
using Mobile.Domain.Connection;
using Mobile.Domain.Repositories.Collections;
using Mobile.Domain.Symbols;

namespace Mobile.Infrastructure.Server.Symbol.LightSymbols;

[Export(typeof(ILightSymbolStorage))]
public sealed class LightSymbolStorage : ILightSymbolStorage
{
    private readonly IServerConnectionStatusProvider _serverConnectionStatusProvider;
    private readonly IRepositoryItemByKeyMap<ILightSymbol, long> _symbolByIdMap;
    private readonly IRepositoryItemsCollection<ILightSymbol> _symbols;

    public LightSymbolStorage(IServerConnectionStatusProvider serverConnectionStatusProvider, IRepositoryItemsCollectionFactory repositoryItemsCollectionFactory,
        IRepositoryItemByKeyMapFactory repositoryItemByKeyMapFactory)
    {
        _serverConnectionStatusProvider = serverConnectionStatusProvider;
        _symbols = repositoryItemsCollectionFactory.Create<ILightSymbol>();
        _serverConnectionStatusProvider.Authenticated += OnAuthenticated;
        // Created after the collection because the map indexes its current items at construction
        // and then follows its add, remove and clear events.
        _symbolByIdMap = repositoryItemByKeyMapFactory.CreateMap(_symbols, s => s.Id);
    }

    public void AddOrUpdate(ILightSymbol lightSymbol)
    {
        ThreadAssert.IsMain();
        
        if (_symbolByIdMap.TryGetItemByKey(lightSymbol.Id, out ILightSymbol? foundSymbol))
        {
            // The found instance is updated from the incoming one; the incoming object itself is
            // not stored.
            foundSymbol!.Update(lightSymbol);
        }
        else
        {
            _symbols.Add(lightSymbol);
        }
    }

    /// <summary>
    /// Existing symbols are updated immediately while new ones are gathered into one AddRange call;
    /// if the batch holds two new symbols with the same Id, both are added and the map indexes only
    /// one.
    /// </summary>
    public void AddOrUpdateRange(IEnumerable<ILightSymbol> lightSymbols)
    {
        ThreadAssert.IsMain();
        
        var symbolsToAdd = new List<ILightSymbol>();

        foreach (ILightSymbol lightSymbol in lightSymbols)
        {
            if (_symbolByIdMap.TryGetItemByKey(lightSymbol.Id, out ILightSymbol? foundSymbol))
            {
                foundSymbol!.Update(lightSymbol);
            }
            else
            {
                symbolsToAdd.Add(lightSymbol);
            }
        }
        
        _symbols.AddRange(symbolsToAdd);
    }

    public ILightSymbol? GetSymbolById(long id)
    {
        ThreadAssert.IsMain();
        // An unknown Id gives null rather than an exception.
        return _symbolByIdMap.TryGetItemByKey(id, out ILightSymbol? symbol) ? symbol : null;
    }

    public IRepositoryItems<ILightSymbol> Symbols
    {
        get
        {
            ThreadAssert.IsMain();
            return _symbols;
        }
    }

    /// <summary>
    /// A new authentication drops every cached symbol, so symbols from an earlier session are not
    /// reused.
    /// </summary>
    private void OnAuthenticated(AuthenticatedArgs args)
    {
        ThreadAssert.IsMain();
        _symbols.Clear();
    }

    /// <summary>
    /// Disposing the map detaches it from the collection's events; the collection itself is not
    /// disposed.
    /// </summary>
    public void Dispose()
    {
        _serverConnectionStatusProvider.Authenticated -= OnAuthenticated;
        _symbolByIdMap.Dispose();
    }
}
