/*
 * Sortable asset class with an id and a name; its lot-trading flag, commission type and session id
 * are settable.
 */
using Mobile.Domain.Instrumentation;
using Mobile.Domain.Sorting;

namespace Mobile.Domain.Symbols
{
    public interface IAssetClass : ISortable, IDomainObjectWithId
    {
        string Name { get; }
        bool TradeInLots { get; set; }
        CommissionType CommissionType { get; set; }
        int SessionId { get; set; }
    }
}
