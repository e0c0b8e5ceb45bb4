/*
 * Routes default size reads and writes for a symbol to one of three default size services.
 * ServiceFor picks the service anew on every call from the current trading account info and the
 * symbol's asset class settings. So a change of account or of asset class mode switches which
 * stored default is read and written. Get and Set make the same choice, so a size set under one
 * kind is seen again only while that kind is chosen.
 */
using Mobile.Domain.Account;
using Mobile.Domain.Sizes;
using Mobile.Domain.Symbols;
using Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Persistence;
using Mobile.ViewModels.Services.AssetClass;

namespace Mobile.ViewModels.Apps.TradeApp.Orders.Sizes;

/// <summary>
/// Keeps the default sizes in the kind the tickets show, as UISizeKindValueSource decides it: stakes on spread betting
/// accounts (fake ones included), else units or lots as the symbol's asset class is set to trade.
/// </summary>
[Export(InstanceKind.Singleton, typeof(ISymbolDefaultSizeService))]
public sealed class SymbolDefaultSizeService : ISymbolDefaultSizeService
{
    private readonly IAssetClassSettingsService _assetClassSettingsService;
    private readonly IDefaultSizeService _lotDefaultSizeService;
    private readonly IDefaultSizeService _stakeDefaultSizeService;
    private readonly ITradingAccountInfoRepository _tradingAccountInfoRepository;
    private readonly IDefaultSizeService _unitDefaultSizeService;

    public SymbolDefaultSizeService(ITradingAccountInfoRepository tradingAccountInfoRepository,
                                    IAssetClassSettingsService assetClassSettingsService,
                                    ILotDefaultSizeService lotDefaultSizeService,
                                    IUnitDefaultSizeService unitDefaultSizeService,
                                    IStakeDefaultSizeService stakeDefaultSizeService)
    {
        _tradingAccountInfoRepository = tradingAccountInfoRepository;
        _assetClassSettingsService = assetClassSettingsService;
        // The casts require each injected service to also implement IDefaultSizeService; one that
        // does not throws InvalidCastException here, at construction.
        _lotDefaultSizeService = (IDefaultSizeService)lotDefaultSizeService;
        _unitDefaultSizeService = (IDefaultSizeService)unitDefaultSizeService;
        _stakeDefaultSizeService = (IDefaultSizeService)stakeDefaultSizeService;
    }

    public Size GetDefaultSize(ISymbol symbol, DefaultOrderSizeGroup group) => ServiceFor(symbol).GetDefaultSizeForSymbol(symbol, group);

    public void SetDefaultSize(ISymbol symbol, DefaultOrderSizeGroup group, Size size) =>
        ServiceFor(symbol).SetDefaultSizeForSymbol(symbol, group, size);

    private IDefaultSizeService ServiceFor(ISymbol symbol)
    {
        var accountInfo = _tradingAccountInfoRepository.TradingAccountInfo;
        // The spread betting check takes precedence over the asset class: such an account always
        // uses stakes, whatever the symbol.
        if (accountInfo.IsFakeSpreadBetting || accountInfo.TraderAccountType == AccountType.SpreadBettingAccount)
            return _stakeDefaultSizeService;

        // Any trading mode other than Units falls through to lots.
        return _assetClassSettingsService.GetSettings(symbol.AssetClass).TradingMode == AssetClassTradingMode.Units
            ? _unitDefaultSizeService
            : _lotDefaultSizeService;
    }
}
