/*
 * Holds one depth model per symbol id for a single book side, creating each model on first read or
 * update with the comparer for that side.
 */
using System.Collections.Generic;
using Core.Protobuf.Server.Common;
using Core.Tools.Extensions;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.MarketDepth;

namespace Mobile.Infrastructure.Server.Repositories.MarketDepth.Storage;

public class MarketDepthModelPerQuoteTypeStorage : IMarketDepthModelPerQuoteTypeStorage
{
    private readonly IMarketDepthModelFactory _marketDepthModelFactory;
    private readonly IComparer<decimal> _pricesComparer;
    /// <summary>
    /// Keyed by symbol id, and every model here is built with _pricesComparer.
    /// </summary>
    private readonly Dictionary<long, IUpdateableMarketDepthModel> _marketDepthModels = new();

    public MarketDepthModelPerQuoteTypeStorage(IMarketDepthModelFactory marketDepthModelFactory,
        IComparer<decimal> pricesComparer)
    {
        _marketDepthModelFactory = marketDepthModelFactory;
        _pricesComparer = pricesComparer;
    }

    public void ClearModelForSymbol(long symbolId)
    {
        // An unknown id is ignored; the model is emptied but stays in the map, so later reads
        // return the same instance.
        if (_marketDepthModels.TryGetValue(symbolId, out var model))
        {
            model.ClearMarketDepth();
        }
    }

    public IMarketDepthModel GetModelForSymbol(ISymbol symbolModel)
    {
        return EnsureAndGetModel(symbolModel);
    }

    public void UpdateMarketDepth(ISymbol symbolModel, DepthEvent depthEvent)
    {
        EnsureAndGetModel(symbolModel).UpdateMarketDepth(depthEvent);
    }

    public void Clear()
    {
        // Unlike ClearModelForSymbol, this drops the models themselves, and the next read or
        // update creates new instances.
        _marketDepthModels.Clear();
    }

    private IUpdateableMarketDepthModel EnsureAndGetModel(ISymbol symbolModel)
    {
        // Reads and updates both go through here, so a symbol gets a model even when first seen
        // through a read.
        var model = _marketDepthModels.GetOrCreateItem(symbolModel.Id,
                () => _marketDepthModelFactory.Create(symbolModel, _pricesComparer));
        return model;
    }
}
