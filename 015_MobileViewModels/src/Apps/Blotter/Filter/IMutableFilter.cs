/*
 * Describes the editable copy of the blotter filter that the filter screens change before saving.
 * Options read and write it through the Get/Set pairs. Accounts are keyed by trader login, broker
 * name and environment, and item types and symbol aliases have pairs of their own. Changed reports
 * edits. IMutableFilterFactory converts the stored filter into this copy with ToMutable and turns
 * the copy into a partial update request with ToUpdateRequest.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Tools.Extensions;
using Mobile.Domain.Blotter.Events;
using Mobile.Domain.Blotter.Filter;
using Mobile.Domain.CId.Account;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.Aliases;

namespace Mobile.ViewModels.Apps.Blotter.Filter
{
    public interface IMutableFilter
    {
        IReadOnlyList<ICIdTraderAccount> EnabledAccounts { get; }
        IReadOnlyList<ICIdTraderAccount> DisabledAccounts { get; }
        IReadOnlyCollection<string> TradingCentralAliases { get; }
        IReadOnlyCollection<string> AutochartistAliases { get; }
        IReadOnlyDictionary<string, bool> BrokerMessages { get; }
        IOrderedEnumerable<ICIdTraderAccount> FilterAccounts { get; }
        IReadOnlyList<BlotterItemType> ExcludedTypes { get; }
        bool GetTypeOptionValue(IEnumerable<BlotterItemType> itemTypes);
        void SetTypeOptionValue(IEnumerable<BlotterItemType> itemTypes, bool value);
        bool GetSymbolAliasValue(BlotterItemType itemType, SymbolAlias symbolAlias);
        void SetSymbolAliasValue(BlotterItemType itemType, SymbolAlias symbolAlias, bool value);
        void SetBrokerMessageValue(string brokerName, bool value);
        bool GetBrokerMessageValue(string brokerName);
        event Action Changed;
        bool GetAccountEnability(long traderLogin, string brokerName, string environment);
        void SetAccountEnability(long traderLogin, string brokerName, string environment, bool value);
        void Merge(IBlotterFilter filter);
    }
}
