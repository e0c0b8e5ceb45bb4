/*
 * Declares three asynchronous, cancellable ways to obtain a ChartJson. LoadChart and
 * LoadOrCreateLocalChart take a chart name, and CreateNewChart takes only the token.
 */
using System.Threading.Tasks;
using Mobile.Domain.Chart.JsonObjects;
using Core.Tools.Cancellation;

namespace Mobile.Infrastructure.Chart
{
    public interface IChartJsonLoader
    {
        Task<ChartJson> LoadChart(string chartName, IPublicCancellationToken publicCancellationToken);
        Task<ChartJson> LoadOrCreateLocalChart(string chartName, IPublicCancellationToken publicCancellationToken);
        Task<ChartJson> CreateNewChart(IPublicCancellationToken publicCancellationToken);
    }
}
