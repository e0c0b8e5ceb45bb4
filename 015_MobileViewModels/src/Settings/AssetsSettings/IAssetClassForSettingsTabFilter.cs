/*
 * Filters asset classes for the settings tab and raises Changed when its outcome may differ.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Mobile.Domain.Symbols;
using Mobile.Domain.Repositories.Collections.Filtering;

namespace Mobile.ViewModels.Settings.AssetsSettings
{
    public interface IAssetClassForSettingsTabFilter : IDisposable, IRepositoryItemsFilter<IAssetClass>
    {
        bool MatchesTheFilter(IAssetClass item);
        event Action Changed;
    }
}
