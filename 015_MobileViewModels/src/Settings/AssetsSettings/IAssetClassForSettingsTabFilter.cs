using System;
using System.Collections.Generic;
using System.Linq;
using Mobile.Domain.Symbols;

namespace Mobile.ViewModels.Settings.AssetsSettings
{
    public interface IAssetClassForSettingsTabFilter : IDisposable
    {
        bool MatchesTheFilter(IAssetClass item);
        event Action Changed;
    }
}
