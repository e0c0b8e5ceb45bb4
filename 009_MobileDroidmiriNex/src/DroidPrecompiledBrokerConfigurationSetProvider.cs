/*
 * Holds the broker configurations built into this app, keyed by each broker's immutable simplified
 * name. The dictionary is built on the first read of Set and then cached in a private field. It
 * has exactly one entry, and that entry's key matches both its own ImmutableSimplifiedName and
 * OriginalImmutableSimplifiedName in DroidBuildConfiguration.
 */
using System.Collections.Generic;
using Mobile.Domain.Application.Configuration;

namespace Mobile.Droid.miriNex
{
    public sealed class DroidPrecompiledBrokerConfigurationSetProvider
        : IPrecompiledBrokerConfigurationSetProvider
    {
        /// <summary>
        /// Null until the first read of Set; afterwards it holds the single dictionary instance
        /// that every caller receives.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, Core.BrokerConfiguration.IBrokerConfiguration> _set;
        public System.Collections.Generic.Dictionary<string, Core.BrokerConfiguration.IBrokerConfiguration> Set
        {
            get
            {
                // The ??= pattern builds the dictionary only once. Because the same mutable
                // Dictionary is returned each time, an entry any caller adds or removes is seen by
                // all later readers. In the entry, ProxyListUrl equals NewBpaProxyListUrl in
                // DroidBuildConfiguration, CopyStrategyProviderLastDealHours of 8760 is 365 days
                // counted in hours, and all four CurrentReleasedVersion fields are null.
                return _set
                       ?? ( _set = new Dictionary<string, Core.BrokerConfiguration.IBrokerConfiguration>
                       {
                           {
                               "cysarelmarkets",
                               new Core.BrokerConfiguration.BrokerConfiguration
                               {
                                   PlantId = "cysarel", Name = "CysaRel Markets",
                                   ImmutableSimplifiedName = "cysarelmarkets", IsSqaEnabled = false,
                                   ShowAutochartists = false, IsSwapFreeEnabled = true,
                                   IsFixApiAvailable = true, IsNotEnoughBalanceRedirectEnabled = false,
                                   IsCopyEnabled = true, HideCopyHelpMessageButton = true,
                                   IsBottomMenuEnabled = true, ShowRefer = false, ShowMarketSentiments = false,
                                   ShowTradingCentral = false, IsDepositAppEnabled = true,
                                   IsFundsManagementEnabled = true, IsBlotterEnabled = true,
                                   CrossBrokerGroupName = "",
                                   ProxyListUrl = "https://plist.platform-cloud.example/cs/broker/plist",
                                   IsExcludedFromBigCrossBroker = false, IsAccountCreationEnabled = false,
                                   IsFeaturedBroker = false, AccountCreationUrl = "", SortingNumber = 0,
                                   IsSuspended = false, WebSite = "https://www.broker.example",
                                   CreateFollowerConfirmation = false, IsCopyHelpButtonEnabled = true,
                                   IsSignalLinkEnabled = true, CopyStrategyProviderLastDealHours = 8760,
                                   IsInviteAppEnabled = true, IsAutomateEnabled = true,
                                   CurrentReleasedVersion = null, CurrentReleasedVersionHuawei = null,
                                   CurrentReleasedVersionAmazon = null, CurrentReleasedVersionWebsite = null,
                                   NewAuthReq = true, IsUSTradingEnabled = false
                               }
                           },
                       });
            }
        }
    }
}
