/*
 * Declares one asynchronous, cancellable load that returns a read-only collection of ISharedChart
 * wrapped in a TryResult rather than returned bare.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Mobile.Domain.Chart.SharedCharts;
using Mobile.Domain.TryResult;
using Core.Tools.Cancellation;

namespace Mobile.Infrastructure.Chart.SharedCharts
{
    public interface ISharedChartLoader
    {
        Task<TryResult<IReadOnlyCollection<ISharedChart>>> LoadForSponsorAsync(IPublicCancellationToken cancellationToken);
    }
}
