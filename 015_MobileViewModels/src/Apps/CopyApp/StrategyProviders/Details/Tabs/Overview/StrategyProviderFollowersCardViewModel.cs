/*
 * Loads follower statistics for the current strategy provider in the background and exposes them
 * as properties for the overview's followers card. The constructor starts one
 * ISingularAsyncOperation at once, so IsLoading starts true and the count, funds and chart
 * properties stay null until the operation finishes. The fetched statistic fills the counts, and
 * the funds text and chart also depend on the provider's Details. Dispose stops the operation and
 * releases the chart if one was created.
 */
using System;
using System.Threading.Tasks;
using Mobile.Domain.Async;
using Mobile.Domain.Copy.StrategyProviders;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Instrumentation.Formatting;
using Core.Container;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;

namespace Mobile.ViewModels.Apps.CopyApp.StrategyProviders.Details.Tabs.Overview;

[Export(InstanceKind.Singleton, typeof(IStrategyProviderFollowersCardViewModel))]
public class StrategyProviderFollowersCardViewModel : ViewModel, IStrategyProviderFollowersCardViewModel
{
    /// <summary>
    /// Builds the chart view model from the fetched chart and the provider details; this card owns
    /// the result and disposes it.
    /// </summary>
    private readonly Func<IStrategyProviderFollowersChart, IStrategyProviderDetails, IStrategyProviderFollowersChartViewModel> _followersChartViewModelFactory;
    private readonly IMoneyFormatter _moneyFormatter;
    private readonly ISingularAsyncOperation _singularAsyncOperation;
    private readonly IStrategyProvider _strategyProvider;
    private readonly IStrategyProviderFollowersStatisticService _strategyProviderFollowersStatisticService;

    private long? _activeFollowersCount;
    private long? _allTimeFollowersCount;
    private IStrategyProviderFollowersChartViewModel _followersChartViewModel;
    private bool _isLoading;

    private string _liveFollowingFundsInUsdFormatted;

    public StrategyProviderFollowersCardViewModel(IStrategyProviderContext strategyProviderContext,
        IStrategyProviderFollowersStatisticService strategyProviderFollowersStatisticService,
        Func<IStrategyProviderFollowersChart, IStrategyProviderDetails, IStrategyProviderFollowersChartViewModel> followersChartViewModelFactory, IMoneyFormatter moneyFormatter, ISingularAsyncOperationFactory singularAsyncOperationFactory)
    {
        _strategyProvider = strategyProviderContext.StrategyProvider;
        _strategyProviderFollowersStatisticService = strategyProviderFollowersStatisticService;
        _followersChartViewModelFactory = followersChartViewModelFactory;
        _moneyFormatter = moneyFormatter;
        // Set before the operation is created and started, so IsLoading already reads true when
        // Start runs.
        _isLoading = true;
        _singularAsyncOperation = singularAsyncOperationFactory.Create(nameof(StrategyProviderFollowersCardViewModel), GetAndApplyFollowersStatisticAsync);
        _singularAsyncOperation.Start();
    }

    public bool IsLoading
    {
        get => _isLoading;
        private set => this.SetProperty(ref _isLoading, value);
    }

    public long? AllTimeFollowersCount
    {
        get => _allTimeFollowersCount;
        private set => this.SetProperty(ref _allTimeFollowersCount, value);
    }

    public string LiveFollowingFundsInUsdFormatted
    {
        get => _liveFollowingFundsInUsdFormatted;
        private set => this.SetProperty(ref _liveFollowingFundsInUsdFormatted, value);
    }

    public IStrategyProviderFollowersChartViewModel FollowersChartViewModel
    {
        get => _followersChartViewModel;
        private set => this.SetProperty(ref _followersChartViewModel, value);
    }

    public long? ActiveFollowersCount
    {
        get => _activeFollowersCount;
        private set => this.SetProperty(ref _activeFollowersCount, value);
    }

    private async Task GetAndApplyFollowersStatisticAsync(IPublicCancellationToken cancellationToken)
    {
        // The result is awaited through HandleCancellationForNullable and may be null, which the
        // check below treats as having no data.
        var followersStatistic = await _strategyProviderFollowersStatisticService.GetFollowersStatisticAsync(_strategyProvider.Id, cancellationToken).HandleCancellationForNullable();

        // Loading ends whether or not data arrived, so a null result leaves IsLoading false with
        // every value still null.
        IsLoading = false;

        if (followersStatistic == null)
            return;

        AllTimeFollowersCount = followersStatistic.AllTimeFollowersCount;
        ActiveFollowersCount = followersStatistic.ActiveFollowersCount;

        // The counts are set even without Details, but the funds text and the chart need Details,
        // so they stay null in that case.
        if (_strategyProvider.Details == null)
            return;

        var mirroringFundsInUsd = _strategyProvider.Details.MirroringFundsInUsd;

        // Formats the mirroring funds as text with a USD prefix through the money formatter.
        LiveFollowingFundsInUsdFormatted = _moneyFormatter.FormatWithPrefixAsText(mirroringFundsInUsd, "USD");
        FollowersChartViewModel = _followersChartViewModelFactory.Invoke(followersStatistic.FollowersChart, _strategyProvider.Details);
    }

    public override void Dispose()
    {
        // The operation is disposed before the chart; the null-conditional covers the case where
        // loading never produced a chart.
        _singularAsyncOperation.Dispose();
        _followersChartViewModel?.Dispose();

        base.Dispose();
    }
}
