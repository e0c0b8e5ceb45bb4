/*
 * Complete blotter filter state: excluded item types, enabled and disabled accounts held in two
 * forms (ICIdTraderAccount and BlotterFilterAccount), collections of signal aliases and asset
 * names, and a dictionary mapping broker message keys to booleans.
 */
using System.Collections.Generic;
using Mobile.Domain.Blotter.Events;
using Mobile.Domain.CId.Account;

namespace Mobile.Domain.Blotter.Filter
{
    public interface IBlotterFilter
    {
        IReadOnlyCollection<BlotterItemType> ExcludedTypes { get; }
        IReadOnlyCollection<ICIdTraderAccount> EnabledCIdTraderAccounts { get; }
        IReadOnlyCollection<ICIdTraderAccount> DisabledCIdTraderAccounts { get; }
        IReadOnlyCollection<BlotterFilterAccount> EnabledAccounts { get; }
        IReadOnlyCollection<BlotterFilterAccount> DisabledAccounts { get; }
        IReadOnlyCollection<string> TradingCentralAliases { get; }
        IReadOnlyCollection<string> AutochartistAliases { get; }
        IReadOnlyCollection<string> AssetNames { get; }
        IReadOnlyDictionary<string, bool> BrokerMessages { get; }
    }
}
