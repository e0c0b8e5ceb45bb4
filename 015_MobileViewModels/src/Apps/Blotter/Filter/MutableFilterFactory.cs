/*
 * Converts the blotter's domain filter into an editable mutable filter, and a mutable filter into
 * a partial update request. Both conversions copy the same six collections in a fixed order:
 * excluded types, enabled and disabled accounts, the two alias sets, and broker messages.
 */
using Core.Container;
using Mobile.Domain.Blotter.Filter;
using Mobile.Domain.Blotter.Filter.Update;

namespace Mobile.ViewModels.Apps.Blotter.Filter;

[Export(typeof(IMutableFilterFactory))]
public class MutableFilterFactory : IMutableFilterFactory
{
    public IMutableFilter ToMutable(IBlotterFilter domainFilter)
    {
        return new MutableFilter(domainFilter.ExcludedTypes, domainFilter.EnabledCIdTraderAccounts,
            domainFilter.DisabledCIdTraderAccounts, domainFilter.TradingCentralAliases,
            domainFilter.AutochartistAliases, domainFilter.BrokerMessages);
    }

    public IPartialUpdateFilterRequest ToUpdateRequest(IMutableFilter mutableFilter)
    {
        return new PartialUpdateFilterRequest(mutableFilter.ExcludedTypes, mutableFilter.EnabledAccounts,
            mutableFilter.DisabledAccounts, mutableFilter.TradingCentralAliases, mutableFilter.AutochartistAliases,
            mutableFilter.BrokerMessages);
    }
}
