/*
 * Builds share URLs for the platform, a strategy provider, a shared chart and an algo, and shares
 * each one asynchronously; it also exposes a ready status.
 */
using System.Threading.Tasks;
using Mobile.Domain.Algo;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Chart.SharedCharts;
using Mobile.Domain.Copy.StrategyProviders;

namespace Mobile.ViewModels.Services;

public interface IUserShareLinkService : IReadyStatusProvider
{
    string GetPlatformUrl();

    string GetStrategyUrl(IStrategyProvider strategyProvider);

    string GetSharedChartUrl(ISharedChart sharedChart);

    string GetAlgoUrl(AlgoInfo algoInfo);

    Task SharePlatform();

    Task ShareStrategy(IStrategyProvider strategyProvider);

    Task ShareSharedChart(ISharedChart sharedChart);

    Task ShareAlgo(AlgoInfo algoInfo);
}
