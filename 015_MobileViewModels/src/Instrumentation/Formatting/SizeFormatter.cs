/*
 * Chooses how a trade size is shown for a symbol. Public overloads either wrap a raw volume into a
 * Size using the symbol's lot size or pass a Size through, and they select short or long volume.
 * The private Format checks stake sizes first and sends them to the stake formatter with the
 * deposit asset name. Next it reads the asset class trading mode: fake spread betting goes to the
 * fake stake formatter, lot mode to the lot formatter, and everything else to the unit formatter.
 */
using Mobile.Domain.Symbols;
using Mobile.Domain.ValueSources;
using Mobile.ViewModels.Services.AssetClass;
using Mobile.Domain.Sizes;

namespace Mobile.ViewModels.Instrumentation.Formatting;

[Export(typeof(ISizeFormatter))]
public class SizeFormatter : ISizeFormatter
{
    private readonly IAssetClassSettingsService _assetClassSettingsService;
    private readonly IDepositAssetNameEagerValueSource _depositAssetNameEagerValueSource;
    private readonly IFakeStakeFormatter _fakeStakeFormatter;
    private readonly ILotFormatter _lotFormatter;
    private readonly IStakeFormatter _stakeFormatter;
    private readonly IUnitFormatter _unitFormatter;

    public SizeFormatter(IAssetClassSettingsService assetClassSettingsService, 
        IDepositAssetNameEagerValueSource depositAssetNameEagerValueSource, 
        ILotFormatter lotFormatter, 
        IFakeStakeFormatter fakeStakeFormatter,
        IUnitFormatter unitFormatter,
        IStakeFormatter stakeFormatter)
    {
        _assetClassSettingsService = assetClassSettingsService;
        _lotFormatter = lotFormatter;
        _unitFormatter = unitFormatter;
        _stakeFormatter = stakeFormatter;
        _fakeStakeFormatter = fakeStakeFormatter;
        _depositAssetNameEagerValueSource = depositAssetNameEagerValueSource;
    }
        
    public string Format(decimal volume, ISymbol symbol, bool includeVolumePostfix, bool unitsInTheEnd)
    {
        // Raw volumes are converted with the symbol's lot size and always take the short volume
        // form.
        return Format(Size.FromVolume(volume, symbol.LotSize), symbol, includeVolumePostfix, unitsInTheEnd, true);
    }

    public string Format(decimal volume, ISymbol symbol, bool includeVolumePostfix = true)
    {
        return Format(volume, symbol, includeVolumePostfix, false);
    }

    public string Format(Size size, ISymbol symbol)
    {
        return Format(size, symbol, true, false, true);
    }

    /// <summary>
    /// Long volume forms; the second variant omits the units.
    /// </summary>
    public string FormatWithLongVolume(Size size, ISymbol symbolModel)
    {
        return Format(size, symbolModel, true, false, false);
    }

    public string FormatWithLongVolumeWithoutPostfix(Size size, ISymbol symbolModel)
    {
        return Format(size, symbolModel, false, false, false);
    }
        
    private string Format(Size size, ISymbol symbol, bool includePostfix, bool unitsInTheEnd, bool shortVolume)
    {
        AssetClassTradingMode mode = GetTradingMode(symbol);

        string displayAssetName = _depositAssetNameEagerValueSource.Value;

        // Stake is checked before the trading mode, so a stake size ignores includePostfix and
        // always shows the deposit asset name.
        if (size.Kind == DomainSizeKind.Stake)
        {
            return _stakeFormatter.Format(size.Stake, displayAssetName, true);
        }

        if (mode == AssetClassTradingMode.FakeSpreadBetting)
        {
            return _fakeStakeFormatter.Format(size, includePostfix);
        }

        if (mode == AssetClassTradingMode.Lot)
        {
            return _lotFormatter.Format(size, includePostfix);
        }

        // Only the short form honours unitsInTheEnd; the long form takes just includePostfix.
        return shortVolume ? _unitFormatter.FormatToShortVolume(size, symbol, includePostfix, unitsInTheEnd) : _unitFormatter.FormatToLongVolume(size, symbol, includePostfix);
    }

    /// <summary>
    /// Looks up the settings for the symbol's asset class on every call.
    /// </summary>
    private AssetClassTradingMode GetTradingMode(ISymbol symbol)
    {
        return _assetClassSettingsService.GetSettings(symbol.AssetClass).TradingMode;
    }
}
