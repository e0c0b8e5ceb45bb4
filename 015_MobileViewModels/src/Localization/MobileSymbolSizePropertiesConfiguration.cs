/*
 * Supplies symbol-size titles and visibility flags for display. The six titles pass straight
 * through from the broker-specific strings provider. The flags combine the build's IsElronexBroker
 * setting with the current account type. Both are read on every property access, so nothing is
 * cached.
 */
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Account;
namespace Mobile.ViewModels.Localization;

[Export(typeof(ISymbolSizePropertiesConfiguration))]
public class MobileSymbolSizePropertiesConfiguration : ISymbolSizePropertiesConfiguration
{
    private readonly IBrokerSpecificStringsProvider _brokerSpecificStringsProvider;
    private readonly IBuildConfiguration _buildConfiguration;
    private readonly ITradingAccountInfoRepository _tradingAccountInfoRepository;
    public MobileSymbolSizePropertiesConfiguration(IBrokerSpecificStringsProvider brokerSpecificStringsProvider,
        IBuildConfiguration buildConfiguration,
        ITradingAccountInfoRepository tradingAccountInfoRepository)
    {
        _brokerSpecificStringsProvider = brokerSpecificStringsProvider;
        _buildConfiguration = buildConfiguration;
        _tradingAccountInfoRepository = tradingAccountInfoRepository;
    }
    /// <summary>
    /// Minimum and maximum titles come in quantity, volume and size forms, each read from the
    /// provider when accessed.
    /// </summary>
    public string MinimumTradeQuantityTitle => _brokerSpecificStringsProvider.MinimumTradeQuantity;
    public string MaximumTradeQuantityTitle => _brokerSpecificStringsProvider.MaximumTradeQuantity;

    public string MinimumTradeVolumeTitle => _brokerSpecificStringsProvider.MinimumTradeVolume;
    public string MaximumTradeVolumeTitle => _brokerSpecificStringsProvider.MaximumTradeVolume;

    public string MinimumTradeSizeTitle => _brokerSpecificStringsProvider.MinimumTradeSize;
    public string MaximumTradeSizeTitle => _brokerSpecificStringsProvider.MaximumTradeSize;

    /// <summary>
    /// Commission and maximum size are hidden on IsElronexBroker builds, whatever the account
    /// type.
    /// </summary>
    public bool IsCommissionVisible => !_buildConfiguration.IsElronexBroker;

    /// <summary>
    /// Same rule as IsCommissionVisible: false only on IsElronexBroker builds.
    /// </summary>
    public bool IsMaximumSizeVisible => !_buildConfiguration.IsElronexBroker;

    /// <summary>
    /// Lot size is hidden only when both hold: the build is IsElronexBroker and the current
    /// account is spread betting.
    /// </summary>
    public bool IsLotSizeVisible =>
        !_buildConfiguration.IsElronexBroker || _tradingAccountInfoRepository.TradingAccountInfo.TraderAccountType != AccountType.SpreadBetting;

    /// <summary>
    /// Depends on the account type alone. On a build that is not IsElronexBroker, a spread betting
    /// account gets UseStakes true while IsLotSizeVisible stays true.
    /// </summary>
    public bool UseStakes =>
        _tradingAccountInfoRepository.TradingAccountInfo.TraderAccountType == AccountType.SpreadBetting;
}
