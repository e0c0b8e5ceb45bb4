/*
 * Manages subscription promises keyed by sets of symbol ids, through the Create, RaiseSucceeded,
 * Cancel and Clear operations.
 */
using Mobile.Domain.Promises;
using System.Collections.Generic;

namespace Mobile.Domain.Symbols.Quotes
{
    public interface ISpotQuoteSubscriptionPromiseManager
    {
        void Clear();
        void RaiseSucceeded(IEnumerable<long> symbolIds);
        void Cancel(IEnumerable<long> symbolIds);
        IPromise<PromiseResult> Create(IEnumerable<long> symbolIds);
    }
}
