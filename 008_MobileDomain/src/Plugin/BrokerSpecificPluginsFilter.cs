/*
 * Decides whether a plugin may be shown for the current trading account, using the plugin's broker
 * limitation and whitelist and the account's environment type and broker name. The constructor
 * subscribes to the repository's Ready event and re-raises it as Changed, so consumers can run the
 * filter again once account data arrives. Dispose removes that subscription.
 */
using System;
using Core.Container;
using Mobile.Domain.Account;
using Mobile.Domain.Repositories.Collections.Filtering;

namespace Mobile.Domain.Plugin
{
    [Export(InstanceKind.Singleton, typeof(IBrokerSpecificPluginsFilter))]
    public class BrokerSpecificPluginsFilter : IBrokerSpecificPluginsFilter
    {
        private readonly ITradingAccountInfoRepository _tradingAccountInfoRepository;

        public BrokerSpecificPluginsFilter(ITradingAccountInfoRepository tradingAccountInfoRepository)
        {
            _tradingAccountInfoRepository = tradingAccountInfoRepository;
            _tradingAccountInfoRepository.Ready += OnTradingAccountInfoRepositoryReady;
        }

        private void OnTradingAccountInfoRepositoryReady() => Changed?.Invoke();

        public bool MatchesTheFilter(IPluginInfo item)
        {
            // Waiting for data to be available
            if (!_tradingAccountInfoRepository.IsReady)
            {
                // Until the repository is ready, every plugin passes, so nothing is hidden while
                // account data loads; Changed fires later so the result can be re-evaluated.
                return true;
            }

            var accountInfo = _tradingAccountInfoRepository.TradingAccountInfo;

            // For a live account with exactly this broker name (a case-sensitive match, unlike the
            // whitelist check below), only plugins that are not broker-limited pass, whatever
            // their whitelist holds.
            if (accountInfo is { Type: EnvironmentType.Live, BrokerName: "Teldalio" })
            {
                return !item.IsBrokerLimited;
            }

            // Not limited plugins are visible to all traders
            if (!item.IsBrokerLimited)
            {
                return true;
            }
 
            // A broker-limited plugin is hidden when the account has no broker name or the
            // plugin's whitelist is empty.
            if (string.IsNullOrEmpty(accountInfo.BrokerName) || item.BrokersWhiteList.Length == 0)
            {
                return false;
            }

            // Ordinal, case-insensitive match that skips null or empty entries; e.g. whitelist
            // ["", "abc"] with broker name "ABC" returns true.
            return Array.Exists(
                item.BrokersWhiteList,
                broker =>
                    !string.IsNullOrEmpty(broker) &&
                    broker.Equals(accountInfo.BrokerName, StringComparison.OrdinalIgnoreCase));
        }

        public event Action Changed;

        public void Dispose()
        {
            _tradingAccountInfoRepository.Ready -= OnTradingAccountInfoRepositoryReady;
        }
    }
}
