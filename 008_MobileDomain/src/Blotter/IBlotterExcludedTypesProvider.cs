/*
 * Three display flags for accounts, trading events and transactions, alongside the sequence of
 * item types to exclude.
 */
using System.Collections.Generic;
using Mobile.Domain.Blotter.Events;

namespace Mobile.Domain.Blotter
{
    public interface IBlotterExcludedTypesProvider
    {
        bool ShowTradingAccounts { get; }
        bool ShowTradingEvents { get; }
        bool ShowTransactions { get; }
        IEnumerable<BlotterItemType> ExcludedTypes { get; }
    }
}
