/*
 * A disposable symbol properties provider that is told when the trading mode's asset class
 * changes.
 */
using System;
using System.Collections.Generic;
using Mobile.Domain.Symbols;

namespace Mobile.ViewModels.Symbols.Info.Providers.Size
{
    public interface ISymbolSizePropertiesProvider : IDisposable, ISymbolPropertiesProvider
    {
        void OnTradingModeChanged(IAssetClass assetClass);
    }
}
