/*
 * A per-dependency string value source that is told when the position collection changes and when
 * the trading mode's asset class changes.
 */
using System.Linq;
using Mobile.Domain.ValueSources;

namespace Mobile.ViewModels.Symbols.Info.Providers.Positions
{
    public interface IPositionsCountWithVolumeValueSource : IValueSourcePerDependency<string>
    {
        void OnCollectionChanged();
        void OnTradingModeChanged(Domain.Symbols.IAssetClass assetClass);
    }
}
