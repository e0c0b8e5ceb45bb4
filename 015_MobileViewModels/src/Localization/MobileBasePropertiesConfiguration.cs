using Mobile.Domain.Account;

namespace Mobile.ViewModels.Localization;

/// <summary>
/// The minimum change title follows the broker's wording. Pip position and unit risk mean nothing
/// to a spread betting account, which trades stakes per point, so they are hidden there.
/// </summary>
[Export(typeof(IBasePropertiesConfiguration))]
public class MobileBasePropertiesConfiguration : IBasePropertiesConfiguration
{
    private readonly IBrokerSpecificStringsProvider _brokerSpecificStringsProvider;
    private readonly ITradingAccountInfoRepository _tradingAccountInfoRepository;

    public MobileBasePropertiesConfiguration(IBrokerSpecificStringsProvider brokerSpecificStringsProvider,
        ITradingAccountInfoRepository tradingAccountInfoRepository)
    {
        _brokerSpecificStringsProvider = brokerSpecificStringsProvider;
        _tradingAccountInfoRepository = tradingAccountInfoRepository;
    }

    public bool IsBaseAssetVisible => true;

    public bool IsQuoteAssetVisible => true;

    public string MinimumChangeTitle => _brokerSpecificStringsProvider.SymbolInfoMinimumChange;

    public bool IsPipPositionVisible => !IsSpreadBetting;

    public bool IsUnitRiskVisible => !IsSpreadBetting;

    private bool IsSpreadBetting =>
        _tradingAccountInfoRepository.TradingAccountInfo.TraderAccountType == AccountType.SpreadBetting;
}
