/*
 * Declares a store of chart contexts, plus one local context, that reports readiness and loads a
 * workspace's charts asynchronously under a cancellation token.
 */
using System.Threading.Tasks;
using Core.Tools.Cancellation;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Repositories.Collections;


namespace Mobile.AlgoModel.Chart;

public interface IChartRepository : IReadyStatusProviderExtended
{
    IRepositoryItemsCollection<IChartJsonContext> Charts { get; }
    IChartJsonContext LocalChartContext { get; }

    Task LoadWorkspaceCharts(string workspaceId, IPublicCancellationToken publicCancellationToken);
}
