/*
 * Turns a deserialized configuration set into IBrokerConfiguration objects plus a flat list of
 * warning messages. Translate rejects the whole set when the broker map is null or holds a null
 * entry. Otherwise it maps every entry independently and concatenates their warnings.
 * TranslateSingleBroker reads each field through null-conditional chains with fallbacks, so
 * missing sections become defaults instead of exceptions. Problems it finds become warning strings
 * while the broker is still produced. The isAndroid flag picks MobileAndroid or MobileTouch for
 * the platform-specific values.
 */
using System.Linq;
using System.Text.RegularExpressions;

using Core.Container;
using Core.Tools.Extensions;

namespace Core.BrokerConfiguration;

[Export(InstanceKind.SingleInstance, typeof(IBrokerConfigurationTranslator))]
public sealed class BrokerConfigurationTranslator : IBrokerConfigurationTranslator
{
    /// <summary>
    /// The output array follows the dictionary's value order, and the warnings carry no broker
    /// name. For example, two brokers where one lacks PlantId give two configurations and the
    /// single warning "NetworkInfo.PlantId is null".
    /// </summary>
    public (IBrokerConfiguration[], List<string>) Translate(
        BrokerConfigurationSetJson brokerConfigurationSetJson,
        bool isAndroid)
    {
        // Checked before the null-entry test, so that test can safely enumerate Values.
        if (brokerConfigurationSetJson.Brokers == null)
        {
            return (Array.Empty<IBrokerConfiguration>(),
                "Brokers are empty".AsList());
        }
        // One null entry discards the entire set, not just that broker.
        if (brokerConfigurationSetJson.Brokers.Values.Any(b => b == null))
        {
            return (Array.Empty<IBrokerConfiguration>(),
                "Brokers contains null".AsList());
        }
        // ToArray runs TranslateSingleBroker once per broker. Without it, the two projections
        // below would each re-run the translation over a deferred query.
        var mappedConfigurations = brokerConfigurationSetJson.Brokers.Values.Select(c => TranslateSingleBroker(c, isAndroid)).ToArray();
        return (mappedConfigurations.Select(t => t.Item1).ToArray(),
            mappedConfigurations.SelectMany(t => t.Item2).ToList());
    }

    private static (IBrokerConfiguration, List<string>) TranslateSingleBroker(
        BrokerConfigurationJson brokerConfigurationJson,
        bool isAndroid)
    {
        var translationWarns = new List<string>();
        var plantId = brokerConfigurationJson.NetworkInfo?.PlantId;
        if (plantId == null)
        {
            translationWarns.Add("NetworkInfo.PlantId is null");
        }
        var name = brokerConfigurationJson.BrokerInfo?.Name;
        if (name == null)
        {
            translationWarns.Add("BrokerInfo.Name is null");
        }

        // When this is null, two warnings result: "is null" here, and "has invalid chars" below,
        // because MatchesRegex treats null as no match.
        var immutableSimplifiedName = brokerConfigurationJson.BrokerInfo?.ImmutableSimplifiedName;
        if (immutableSimplifiedName == null)
        {
            translationWarns.Add("ImmutableSimplifiedName is null");
        }
        // The value is kept unchanged even when it fails the pattern. For example, "My Broker-2"
        // passes, while "My_Broker" adds a warning but is still used as the name.
        if (!MatchesRegex(immutableSimplifiedName, Constants.ImmutableSimplifiedNamePattern))
        {
            translationWarns.Add("ImmutableSimplifiedName has invalid chars");
        }
        var isSqaEnabled = brokerConfigurationJson.FeatureSwitchingInfo?.SQAEnabled ?? false;
        var showAutochartists = brokerConfigurationJson.FeatureSwitchingInfo?.ShowAutochartists ?? false;
        var isSwapFreeEnabled = brokerConfigurationJson.SwapFree?.IsEnabled ?? false;
        var isFixApiAvailable = brokerConfigurationJson.FixApi?.Available ?? false;
        var isNotEnoughBalanceRedirectEnabled = brokerConfigurationJson.Mobile?.IsNotEnoughBalanceRedirectEnabled ?? false;
        var isCopyEnabled = brokerConfigurationJson.Mobile?.IsCopyEnabled ?? false;
        var hideCopyHelpMessageButton = brokerConfigurationJson.Mobile?.HideCopyHelpMessageButton ?? false;
        // The platform flag decides which section is read, and a missing section gives false. The
        // same pattern is used for deposit, blotter and automate.
        var isBottomMenuEnabled = isAndroid
            ? brokerConfigurationJson.MobileAndroid?.IsBottomMenuEnabled ?? false
            : brokerConfigurationJson.MobileTouch?.IsBottomMenuEnabled ?? false;
        var showRefer = brokerConfigurationJson.Mobile?.ShowRefer ?? false;
        var showMarketSentiments = brokerConfigurationJson.Mobile?.ShowMarketSentiments ?? false;
        var showTradingCentral = brokerConfigurationJson.Mobile?.ShowTradingCentral ?? false;
        var isDepositAppEnabled = isAndroid
            ? brokerConfigurationJson.MobileAndroid?.IsDepositAppEnabled ?? false
            : brokerConfigurationJson.MobileTouch?.IsDepositAppEnabled ?? false;
        var isFundsManagementEnabled = brokerConfigurationJson.FundsManagement?.IsEnabled ?? false;
        var isBlotterEnabled = isAndroid
            ? brokerConfigurationJson.MobileAndroid?.IsBlotterEnabled ?? false
            : brokerConfigurationJson.MobileTouch?.IsBlotterEnabled ?? false;
        // This is the only boolean fallback of true, and it applies only when the Mobile section
        // is absent.
        var isCopyHelpButtonEnabled = brokerConfigurationJson.Mobile?.IsCopyHelpButtonEnabled ?? true;

        // This inconsistency is only reported; both flags are stored exactly as read.
        if (isBlotterEnabled && !isBottomMenuEnabled)
        {
            translationWarns.Add($"{nameof(IBrokerConfiguration.IsBlotterEnabled)} cannot be \'yes\' if {nameof(IBrokerConfiguration.IsBottomMenuEnabled)} is \'no\'");
        }

        // Falls back to an empty string, unlike ProxyListUrl, which may stay null.
        var crossBrokerGroupName = brokerConfigurationJson.CrossBroker?.CrossBrokerGroupName ?? string.Empty;
        var accountCreationUrl = brokerConfigurationJson.CrossBroker?.AccountCreationUrl ?? string.Empty;

        var createFollowerConfirmation = brokerConfigurationJson.Mobile?.CreateFollowerConfirmation ?? false;
        var isSignalLinkEnabled = brokerConfigurationJson.Mobile?.IsSignalLinkEnabled ?? false;
        // A missing Mobile makes the lifted int? comparison null == null true, which gives 72. A
        // value of 0 also gives 72, while 48 stays 48. The unconditional Mobile access in the last
        // branch is reached only when Mobile is non-null.
        var copyStrategyProviderLastDealHours =
                brokerConfigurationJson.Mobile?.CopyStrategyProviderLastDealHours == null
                    || brokerConfigurationJson.Mobile?.CopyStrategyProviderLastDealHours == 0
                    ? 72 // if value is 0 or unspecified, use 72 hours
                    : brokerConfigurationJson.Mobile.CopyStrategyProviderLastDealHours;
        var isInviteAppEnabled = brokerConfigurationJson.Mobile?.IsInviteAppEnabled ?? false;

        var isAutomateEnabled = isAndroid
            ? brokerConfigurationJson.MobileAndroid?.IsAutomateEnabled ?? false
            : brokerConfigurationJson.MobileTouch?.IsAutomateEnabled ?? false;

        // No fallback is applied here. On non-Android, the three store-specific versions below are
        // always null.
        var currentReleasedVersion = isAndroid
            ? brokerConfigurationJson.MobileAndroid?.CurrentReleasedVersion
            : brokerConfigurationJson.MobileTouch?.CurrentReleasedVersion;
        var currentReleasedVersionHuawei = isAndroid ? brokerConfigurationJson.MobileAndroid?.CurrentReleasedVersionHuawei : null;
        var currentReleasedVersionAmazon = isAndroid ? brokerConfigurationJson.MobileAndroid?.CurrentReleasedVersionAmazon : null;
        var currentReleasedVersionWebsite = isAndroid ? brokerConfigurationJson.MobileAndroid?.CurrentReleasedVersionWebsite : null;
        var isNewAuthReq = brokerConfigurationJson.Mobile?.NewAuthReq ?? false;
        var isUstradingEnabled = brokerConfigurationJson.BrokerInfo?.IsUSTradingEnabled ?? false;

        // Only PlantId, Name, ImmutableSimplifiedName, CrossBrokerGroupName, AccountCreationUrl
        // and WebSite are forced to non-null strings. ProxyListUrl and the four release-version
        // strings can be null.
        return (new BrokerConfiguration
        {
            PlantId = plantId ?? string.Empty,
            Name = name ?? string.Empty,
            ImmutableSimplifiedName = immutableSimplifiedName ?? string.Empty,
            IsSqaEnabled = isSqaEnabled,
            ShowAutochartists = showAutochartists,
            IsSwapFreeEnabled = isSwapFreeEnabled,
            IsFixApiAvailable = isFixApiAvailable,
            IsNotEnoughBalanceRedirectEnabled = isNotEnoughBalanceRedirectEnabled,
            IsCopyEnabled = isCopyEnabled,
            HideCopyHelpMessageButton = hideCopyHelpMessageButton,
            IsBottomMenuEnabled = isBottomMenuEnabled,
            ShowRefer = showRefer,
            ShowMarketSentiments = showMarketSentiments,
            ShowTradingCentral = showTradingCentral,
            IsDepositAppEnabled = isDepositAppEnabled,
            IsFundsManagementEnabled = isFundsManagementEnabled,
            IsBlotterEnabled = isBlotterEnabled,
            CrossBrokerGroupName = crossBrokerGroupName,
            ProxyListUrl = brokerConfigurationJson.NetworkInfo?.ProxyListUrl,
            IsExcludedFromBigCrossBroker = brokerConfigurationJson.CrossBroker?.IsExcludedFromBigCrossBroker ?? false,
            IsAccountCreationEnabled = brokerConfigurationJson.CrossBroker?.IsAccountCreationEnabled ?? false,
            IsFeaturedBroker = brokerConfigurationJson.CrossBroker?.IsFeaturedBroker ?? false,
            AccountCreationUrl = accountCreationUrl,
            SortingNumber = brokerConfigurationJson.CrossBroker?.SortingNumber ?? 0,
            IsSuspended = brokerConfigurationJson.CrossBroker?.IsSuspended ?? false,
            WebSite = brokerConfigurationJson.BrokerInfo?.WebSite ?? string.Empty,
            IsCopyHelpButtonEnabled = isCopyHelpButtonEnabled,
            CreateFollowerConfirmation = createFollowerConfirmation,
            IsSignalLinkEnabled = isSignalLinkEnabled,
            CopyStrategyProviderLastDealHours = copyStrategyProviderLastDealHours,
            IsInviteAppEnabled = isInviteAppEnabled,
            IsAutomateEnabled = isAutomateEnabled,
            CurrentReleasedVersion = currentReleasedVersion,
            CurrentReleasedVersionHuawei = currentReleasedVersionHuawei,
            CurrentReleasedVersionAmazon = currentReleasedVersionAmazon,
            CurrentReleasedVersionWebsite = currentReleasedVersionWebsite,
            NewAuthReq = isNewAuthReq,
            IsUSTradingEnabled = isUstradingEnabled
        }, translationWarns);
    }

    /// <summary>
    /// Returns true only for a non-null value that matches, which is equivalent to value != null
    /// &amp;&amp; regex.IsMatch(value). A new Regex is built on each call.
    /// </summary>
    private static bool MatchesRegex(string value, string pattern)
    {
        var regex = new Regex(pattern);
        return !(value == null || !regex.IsMatch(value));
    }
}
