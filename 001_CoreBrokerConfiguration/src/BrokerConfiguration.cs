/*
 * Holds one broker's settings as an immutable record: identifying names, feature flags, URLs,
 * release version strings and two integer values. Every property is init-only, so values are fixed
 * once an object initializer or a with-expression has run. Two instances compare equal when all
 * their properties match.
 */
using System.Diagnostics.CodeAnalysis;

namespace Core.BrokerConfiguration;

[SuppressMessage("ReSharper", "MemberCanBePrivate.Global")]
[SuppressMessage("ReSharper", "MemberCanBeInternal")]
public sealed record BrokerConfiguration : IBrokerConfiguration
{
    /// <summary>
    /// String properties have no initializer, so any left out when the record is built stay null.
    /// </summary>
    public string PlantId { get; init; }

    public string Name { get; init; }

    public string ImmutableSimplifiedName { get; init; }

    /// <summary>
    /// Flags default to false, so a flag missing from the initializer reads as off.
    /// </summary>
    public bool IsSqaEnabled { get; init; } = false;

    public bool ShowAutochartists { get; init; } = false;

    public bool IsSwapFreeEnabled { get; init; } = false;

    public bool IsFixApiAvailable { get; init; } = false;

    public bool IsNotEnoughBalanceRedirectEnabled { get; init; } = false;

    public bool IsCopyEnabled { get; init; } = false;

    public bool HideCopyHelpMessageButton { get; init; } = false;

    public bool IsBottomMenuEnabled { get; init; } = false;

    public bool ShowRefer { get; init; } = false;

    public bool ShowMarketSentiments { get; init; } = false;

    public bool ShowTradingCentral { get; init; } = false;

    public bool IsDepositAppEnabled { get; init; } = false;

    public bool IsFundsManagementEnabled { get; init; } = false;

    public bool IsBlotterEnabled { get; init; } = false;

    public string CrossBrokerGroupName { get; init; }

    public string ProxyListUrl { get; init; }

    public bool IsExcludedFromBigCrossBroker { get; init; } = false;

    public bool IsAccountCreationEnabled { get; init; } = false;

    public bool IsFeaturedBroker { get; init; } = false;

    public string AccountCreationUrl { get; init; }

    /// <summary>
    /// Stays 0 when not set.
    /// </summary>
    public int SortingNumber { get; init; } = 0;

    public bool IsSuspended { get; init; } = false;

    public string WebSite { get; init; }

    public bool IsCopyHelpButtonEnabled { get; init; } = false;

    public bool CreateFollowerConfirmation { get; init; } = false;

    public bool IsSignalLinkEnabled { get; init; } = false;

    /// <summary>
    /// Has no initializer, so it is also 0 unless set.
    /// </summary>
    public int CopyStrategyProviderLastDealHours { get; init; }

    public bool IsInviteAppEnabled { get; init; } = false;

    public bool IsAutomateEnabled { get; init; } = false;

    /// <summary>
    /// Each of the four version strings is independent and null unless set.
    /// </summary>
    public string CurrentReleasedVersion { get; init; }

    public string CurrentReleasedVersionHuawei { get; init; }

    public string CurrentReleasedVersionAmazon { get; init; }

    public string CurrentReleasedVersionWebsite { get; init; }

    public bool NewAuthReq { get; init; } = false;

    public bool IsUSTradingEnabled { get; init; } = false;
}
