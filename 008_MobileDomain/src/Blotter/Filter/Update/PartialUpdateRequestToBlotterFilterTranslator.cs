/*
 * Merges a partial update request into the current filter to produce a new BlotterFilter, leaving
 * the current one unchanged.
 */
using System.Collections.Generic;
using Core.Container;
using Mobile.Domain.Blotter.Events;
using Mobile.Domain.CId.Account;

namespace Mobile.Domain.Blotter.Filter.Update
{
    [Export(typeof(IPartialUpdateRequestToBlotterFilterTranslator))]
    public class PartialUpdateRequestToBlotterFilterTranslator : IPartialUpdateRequestToBlotterFilterTranslator
    {
        public IBlotterFilter ToFilter(IPartialUpdateFilterRequest request, IBlotterFilter currentFilter)
        {
            // Each field takes the request's value when it is non-null and the current filter's
            // value otherwise; for example, a request with only ExcludedTypes set yields a filter
            // equal to the current one except for that collection.
            IReadOnlyCollection<BlotterItemType> excludedTypes = request.ExcludedTypes ?? currentFilter.ExcludedTypes;
            IReadOnlyCollection<ICIdTraderAccount> enabledCIdAccounts = request.EnabledAccounts ?? currentFilter.EnabledCIdTraderAccounts;
            IReadOnlyCollection<ICIdTraderAccount> disabledCIdAccounts = request.DisabledAccounts ?? currentFilter.DisabledCIdTraderAccounts;
            IReadOnlyCollection<string> tradingCentralAliases = request.TradingCentralAliases ?? currentFilter.TradingCentralAliases;
            IReadOnlyCollection<string> autochartistAliases = request.AutochartistAliases ?? currentFilter.AutochartistAliases;
            IReadOnlyCollection<string> assetNames = request.AssetNames ?? currentFilter.AssetNames;
            IReadOnlyDictionary<string, bool> brokerMessages = request.BrokerMessages ?? currentFilter.BrokerMessages;
            // The BlotterFilterAccount lists have no counterpart in the request and are always
            // copied from currentFilter, so currentFilter must not be null.
            return new BlotterFilter(
                excludedTypes,
                enabledCIdAccounts,
                disabledCIdAccounts,
                currentFilter.EnabledAccounts,
                currentFilter.DisabledAccounts,
                tradingCentralAliases,
                autochartistAliases,
                assetNames,
                brokerMessages);
        }
    }
}
