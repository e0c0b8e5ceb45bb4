/*
 * Holds one immutable snapshot of the blotter filter settings: excluded item types, two pairs of
 * enabled and disabled account lists, alias and asset name sets, and a string-to-bool map of
 * broker messages. Partial updates never change an instance; they build a new one from a request
 * and the current filter.
 */
using System.Collections.Generic;
using Mobile.Domain.Blotter.Events;
using Mobile.Domain.CId.Account;

namespace Mobile.Domain.Blotter.Filter
{
    public class BlotterFilter : IBlotterFilter
    {
        /// <summary>
        /// The collections are stored as given, with no copy and no null check.
        /// </summary>
        public BlotterFilter(
            IReadOnlyCollection<BlotterItemType> excludedTypes,
            IReadOnlyCollection<ICIdTraderAccount> enabledCidTraderAccounts,
            IReadOnlyCollection<ICIdTraderAccount> disabledCIdTraderAccounts,
            IReadOnlyCollection<BlotterFilterAccount> enabledAccounts,
            IReadOnlyCollection<BlotterFilterAccount> disabledAccounts,
            IReadOnlyCollection<string> tradingCentralAliases,
            IReadOnlyCollection<string> autochartistAliases,
            IReadOnlyCollection<string> assetNames,
            IReadOnlyDictionary<string, bool> brokerMassages)
        {
            ExcludedTypes = excludedTypes;
            EnabledCIdTraderAccounts = enabledCidTraderAccounts;
            DisabledCIdTraderAccounts = disabledCIdTraderAccounts;
            EnabledAccounts = enabledAccounts;
            DisabledAccounts = disabledAccounts;
            TradingCentralAliases = tradingCentralAliases;
            AutochartistAliases = autochartistAliases;
            AssetNames = assetNames;
            // The brokerMassages parameter is what fills BrokerMessages.
            BrokerMessages = brokerMassages;
        }

        public IReadOnlyCollection<BlotterItemType> ExcludedTypes { get; }
        public IReadOnlyCollection<ICIdTraderAccount> EnabledCIdTraderAccounts { get; }
        public IReadOnlyCollection<ICIdTraderAccount> DisabledCIdTraderAccounts { get; }
        /// <summary>
        /// These BlotterFilterAccount lists are separate from the ICIdTraderAccount lists above,
        /// and the partial update path only ever copies them across unchanged.
        /// </summary>
        public IReadOnlyCollection<BlotterFilterAccount> EnabledAccounts { get; }
        public IReadOnlyCollection<BlotterFilterAccount> DisabledAccounts { get; }
        public IReadOnlyCollection<string> TradingCentralAliases { get; }
        public IReadOnlyCollection<string> AutochartistAliases { get; }
        public IReadOnlyCollection<string> AssetNames { get; }
        public IReadOnlyDictionary<string, bool> BrokerMessages { get; }
    }
}
