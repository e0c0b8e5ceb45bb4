/*
 * Plain memento that holds the selected asset class trading mode.
 */
using Mobile.ViewModels.Services.AssetClass;

namespace Mobile.ViewModels.Persistence.Mementoes
{
    public class TradingModeMemento
    {
        public AssetClassTradingMode AssetClassTradingMode { get; set; }
    }
}
