/*
 * Turns a deal size into display text for trade history: the full formatted size, the size without
 * its unit, or the unit alone. The first two delegate to the size formatter and show a dash when
 * the size is missing. The unit is chosen from the trading mode configured for the symbol's asset
 * class.
 */
using Core.Container;
using Mobile.Domain.Sizes;
using Mobile.Domain.Symbols;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Instrumentation.Formatting;
using Mobile.ViewModels.Services.AssetClass;
using System;

namespace Mobile.ViewModels.Apps.TradeApp.History
{
    [Export(InstanceKind.Singleton, typeof(IDealSizeFormatService))]
    public class DealSizeFormatService : IDealSizeFormatService
    {
        private readonly IAssetClassSettingsService _assetClassSettingsService;
        private readonly ISizeFormatter _sizeFormatter;

        public DealSizeFormatService(ISizeFormatter sizeFormatter, IAssetClassSettingsService assetClassSettingsService)
        {
            _sizeFormatter = sizeFormatter;
            _assetClassSettingsService = assetClassSettingsService;
        }

        public string FormatSize(Size size, ISymbol symbol)
        {
            return size != null
                ? _sizeFormatter.FormatWithLongVolume(size, symbol)
                : MobileStrings.Dash;
        }

        public string FormatSizeWithoutUnit(Size size, ISymbol symbol)
        {
            return size != null
                ? _sizeFormatter.FormatWithLongVolumeWithoutPostfix(size, symbol)
                : MobileStrings.Dash;
        }

        public string FormatSizeUnit(Size size, ISymbol symbol)
        {
            // A missing size yields an empty unit, not the dash the other two methods return.
            if (size == null)
            {
                return string.Empty;
            }

            // The mode comes from the asset class settings, not from the size, so two sizes of the
            // same symbol always get the same unit.
            var tradingMode = _assetClassSettingsService.GetSettings(symbol.AssetClass).TradingMode;
            switch (tradingMode)
            {
                case AssetClassTradingMode.Lots: return MobileStrings.LotsInPlural;
                case AssetClassTradingMode.FakeSpreadBetting: return MobileStrings.Stakes;
                case AssetClassTradingMode.Units:
                    // Units mode shows the symbol's own measurement unit, passed through the
                    // translator with false as its second argument.
                    return SymbolNameTranslator.Translate(symbol.MeasurementUnits, false);
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
