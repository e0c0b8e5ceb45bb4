/*
 * Partial filter change request carrying the same collections as IBlotterFilter, except that
 * accounts appear only as ICIdTraderAccount; the translator combines it with a current filter to
 * produce a complete filter.
 */
using System.Collections.Generic;
using Mobile.Domain.Blotter.Events;
using Mobile.Domain.CId.Account;

namespace Mobile.Domain.Blotter.Filter.Update
{
    public interface IPartialUpdateFilterRequest
    {
        IReadOnlyCollection<ICIdTraderAccount> EnabledAccounts { get; }
        IReadOnlyCollection<ICIdTraderAccount> DisabledAccounts { get; }
        IReadOnlyCollection<string> TradingCentralAliases { get; }
        IReadOnlyCollection<string> AutochartistAliases { get; }
        IReadOnlyCollection<BlotterItemType> ExcludedTypes { get; }
        IReadOnlyCollection<string> AssetNames { get; }
        IReadOnlyDictionary<string, bool> BrokerMessages { get; }
    }
}
