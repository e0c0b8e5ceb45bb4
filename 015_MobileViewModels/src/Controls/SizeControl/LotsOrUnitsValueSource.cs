/*
 * Supplies the trading mode configured for the asset class of the current symbol, looked up
 * through the asset-class settings service. Invalidate is attached to symbol changes, so the base
 * recomputes the mode after the symbol switches. Dispose detaches it before base disposal. The
 * export is per dependency, so each consumer gets its own instance and subscription.
 */
using Core.Container;
using Mobile.Domain.Context;
using Mobile.Domain.ValueSources;
using Mobile.ViewModels.Services.AssetClass;

namespace Mobile.ViewModels.Controls.SizeControl
{
    [Export(typeof(ILotsOrUnitsValueSource), InstanceKind.InstancePerDependency)]
    public sealed class LotsOrUnitsValueSource : ValueSourcePerDependency<AssetClassTradingMode>, ILotsOrUnitsValueSource
    {
        private readonly IAssetClassSettingsService _assetClassSettingsService;
        private readonly ISymbolContext _symbolContext;

        public LotsOrUnitsValueSource(ISymbolContext symbolContext, IAssetClassSettingsService assetClassSettingsService)
        {
            _symbolContext = symbolContext;
            _assetClassSettingsService = assetClassSettingsService;
            _symbolContext.ValueChanged += Invalidate;
        }

        protected override AssetClassTradingMode CalculateValue()
        {
            // The symbol is read at calculation time, so the result always follows the symbol
            // context's latest value.
            var symbol = _symbolContext.Value;
            var settings = _assetClassSettingsService.GetSettings(symbol.AssetClass);

            return settings.TradingMode;
        }

        public override void Dispose()
        {
            _symbolContext.ValueChanged -= Invalidate;
            base.Dispose();
        }
    }
}
