/*
 * Flat, init-only view of one broker's settings, filled once in BrokerConfigurationTranslator's
 * object initializer. As produced there, most strings are non-null. ProxyListUrl and the four
 * release versions may be null, and the Huawei, Amazon and website versions are always null on
 * non-Android.
 */
namespace Core.BrokerConfiguration;

public interface IBrokerConfiguration
{
    string PlantId { get; init; }
    string Name { get; init; }
    string ImmutableSimplifiedName { get; init; }
    bool IsSqaEnabled { get; init; }
    bool ShowAutochartists { get; init; }
    bool IsSwapFreeEnabled { get; init; }
    bool IsFixApiAvailable { get; init; }
    bool IsNotEnoughBalanceRedirectEnabled { get; init; }
    bool IsCopyEnabled { get; init; }
    bool HideCopyHelpMessageButton { get; init; }
    bool IsBottomMenuEnabled { get; init; }
    bool ShowRefer { get; init; }
    bool ShowMarketSentiments { get; init; }
    bool ShowTradingCentral { get; init; }
    bool IsDepositAppEnabled { get; init; }
    bool IsFundsManagementEnabled { get; init; }
    /// <summary>
    /// The translator may set this true while IsBottomMenuEnabled is false; it only adds a warning
    /// about that.
    /// </summary>
    bool IsBlotterEnabled { get; init; }
    string CrossBrokerGroupName { get; init; }
    string ProxyListUrl { get; init; }
    bool IsExcludedFromBigCrossBroker { get; init; }
    bool IsAccountCreationEnabled { get; init; }
    bool IsFeaturedBroker { get; init; }
    string AccountCreationUrl { get; init; }
    int SortingNumber { get; init; }
    bool IsSuspended { get; init; }
    string WebSite { get; init; }
    bool IsCopyHelpButtonEnabled { get; init; }
    bool CreateFollowerConfirmation { get; init; }
    bool IsSignalLinkEnabled { get; init; }
    /// <summary>
    /// As produced by the translator this is never 0, because 0 or a missing value becomes 72.
    /// </summary>
    int CopyStrategyProviderLastDealHours { get; init; }
    bool IsInviteAppEnabled { get; init; }
    bool IsAutomateEnabled { get; init; }
    string CurrentReleasedVersion { get; init; }
    string CurrentReleasedVersionHuawei { get; init; }
    string CurrentReleasedVersionAmazon { get; init; }
    string CurrentReleasedVersionWebsite { get; init; }
    bool NewAuthReq { get; init; }
    bool IsUSTradingEnabled { get; init; }
}
