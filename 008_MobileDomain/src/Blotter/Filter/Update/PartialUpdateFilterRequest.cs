/*
 * Describes a partial filter change in which a null property means keep the current value, and a
 * non-null one, even if empty, replaces it.
 */
using System.Collections.Generic;
using Mobile.Domain.Blotter.Events;
using Mobile.Domain.CId.Account;

namespace Mobile.Domain.Blotter.Filter.Update
{
    public class PartialUpdateFilterRequest : IPartialUpdateFilterRequest
    {
        /// <summary>
        /// Parameters are in a different order from the properties, and callers may pass them
        /// positionally, as in new(null, enabled, disabled) for an accounts-only change, so
        /// reordering them would silently swap fields of the same type.
        /// </summary>
        public PartialUpdateFilterRequest(
            IReadOnlyCollection<BlotterItemType> excludedTypes = null,
            IReadOnlyCollection<ICIdTraderAccount> enabledAccounts = null,
            IReadOnlyCollection<ICIdTraderAccount> disabledAccounts = null,
            IReadOnlyCollection<string> tradingCentralAliases = null,
            IReadOnlyCollection<string> autochartistAliases = null,
            IReadOnlyDictionary<string, bool> brokerMessages = null,
            IReadOnlyCollection<string> assetNames = null)
        {
            AssetNames = assetNames;
            ExcludedTypes = excludedTypes;
            AutochartistAliases = autochartistAliases;
            TradingCentralAliases = tradingCentralAliases;
            EnabledAccounts = enabledAccounts;
            DisabledAccounts = disabledAccounts;
            BrokerMessages = brokerMessages;
        }

        /// <summary>
        /// These fill the filter's EnabledCIdTraderAccounts and DisabledCIdTraderAccounts, not its
        /// BlotterFilterAccount lists.
        /// </summary>
        public IReadOnlyCollection<ICIdTraderAccount> EnabledAccounts { get; }
        public IReadOnlyCollection<ICIdTraderAccount> DisabledAccounts { get; }
        public IReadOnlyCollection<string> TradingCentralAliases { get; }
        public IReadOnlyCollection<BlotterItemType> ExcludedTypes { get; }
        public IReadOnlyCollection<string> AssetNames { get; }
        public IReadOnlyCollection<string> AutochartistAliases { get; }
        public IReadOnlyDictionary<string, bool> BrokerMessages { get; }
    }
}
