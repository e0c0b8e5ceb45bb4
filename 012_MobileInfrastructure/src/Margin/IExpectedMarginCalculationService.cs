/*
 * Declares two promise-based calculations for one symbol id, taking either a sequence of decimal
 * stakes or a sequence of decimal volumes. Both return an IPromise of
 * CalculateExpectedMarginsResult, and neither takes a cancellation token.
 */
using System.Collections.Generic;
using Mobile.Domain.Promises;

namespace Mobile.Infrastructure.Margin
{
    public interface IExpectedMarginCalculationService
    {
        IPromise<CalculateExpectedMarginsResult> CalculateByStakesAsync(
            IEnumerable<decimal> stakes,
            long symbolId);

        IPromise<CalculateExpectedMarginsResult> CalculateByVolumesAsync(
            IEnumerable<decimal> volumes,
            long symbolId);
    }
}
