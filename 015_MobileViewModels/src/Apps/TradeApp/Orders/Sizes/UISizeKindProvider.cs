using Core.Container;
using Mobile.Domain.Account;
using Mobile.Domain.Sizes;
using Mobile.Domain.Symbols;
using Mobile.ViewModels.Services.AssetClass;

namespace Mobile.ViewModels.Apps.TradeApp.Orders.Sizes;

[Export(typeof(IUISizeKindProvider))]
public sealed class UISizeKindProvider : IUISizeKindProvider
{
    private readonly IAssetClassSettingsService _assetClassSettingsService;
    private readonly ITradingAccountInfoRepository _tradingAccountInfoRepository;

    public UISizeKindProvider(IAssetClassSettingsService assetClassSettingsService,
        ITradingAccountInfoRepository tradingAccountInfoRepository)
    {
        _assetClassSettingsService = assetClassSettingsService;
        _tradingAccountInfoRepository = tradingAccountInfoRepository;
    }

    /// <summary>
    /// Same order as UISizeKindValueSource: a symbol whose asset class trades as fake spread betting
    /// gets FakeStake, a spread betting account gets Stake, and otherwise the asset class setting
    /// picks units or lots.
    /// </summary>
    public UISizeKind GetSizeKind(ISymbol symbol)
    {
        var tradingMode = _assetClassSettingsService.GetSettings(symbol.AssetClass).TradingMode;
        if ((tradingMode & AssetClassTradingMode.FakeSpreadBetting) != 0)
        {
            return UISizeKind.FakeStake;
        }

        if (_tradingAccountInfoRepository.TradingAccountInfo.TraderAccountType == AccountType.SpreadBettingAccount)
        {
            return UISizeKind.Stake;
        }

        return tradingMode == AssetClassTradingMode.Units ? UISizeKind.Unit : UISizeKind.Lot;
    }
}
