/*
 * Keeps the trade statistic view model filled by a singular async operation that runs
 * LoadStatistic. The constructor starts the first run. Choosing a new period in the dialog starts
 * it again, and so does a statistics update from the repository. LoadStatistic reads
 * StatisticPeriod when it runs and turns it into a start date with StartOf, so the period has to
 * be set before Start is called. Each finished load swaps in a new statistic view model and
 * disposes the one it replaced.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Core.Binding.Core;
using Core.Container;
using Core.Tools.Cancellation;
using Mobile.Domain.Async;
using Mobile.Domain.Copy.Followers;
using Mobile.Domain.Copy.Roi;
using Mobile.Domain.Statistic;
using Mobile.Domain.Time;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Apps.CopyApp.TradeStatistics;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Commands.Async.Factories;
using Mobile.ViewModels.Services.Analytic;
using Mobile.ViewModels.Services.Dialogs;

namespace Mobile.ViewModels.Apps.CopyApp.Copying.Details.Tabs.Performance.TradeStatisticsCard;

/// <summary>
/// The follower's trade statistics over the chosen period (all time at first), loaded again when another period is
/// chosen in the period dialog or a trading event of the follower's account comes in. Null until the first load ends.
/// </summary>
[Export(InstanceKind.Transient, typeof(IFollowerTradeStatisticCardViewModel))]
public sealed class FollowerTradeStatisticCardViewModel : ViewModel, IFollowerTradeStatisticCardViewModel
{
    /// <summary>
    /// The dialog offers every value of the enum, in declared order.
    /// </summary>
    private static readonly IReadOnlyList<TradeStatisticPeriod> _periods = Enum.GetValues<TradeStatisticPeriod>();

    private readonly IFollower _follower;
    private readonly IFollowerStatisticRepository _statisticRepository;
    private readonly Func<IAggregatedSymbolDayStatistic, ICopyTradeStatisticViewModel> _tradeStatisticViewModelFactory;
    private readonly IDialogService _dialogService;
    private readonly ILocalTimeService _localTimeService;
    private readonly ISingularAsyncOperation _loadOperation;
    private readonly IDisposable _statisticsUpdatesSubscription;
    private TradeStatisticPeriod _statisticPeriod;
    private ICopyTradeStatisticViewModel _tradeStatisticViewModel;

    public FollowerTradeStatisticCardViewModel(IFollower follower,
        IFollowerStatisticRepository statisticRepository,
        Func<IAggregatedSymbolDayStatistic, ICopyTradeStatisticViewModel> tradeStatisticViewModelFactory,
        IDialogService dialogService,
        ILocalTimeService localTimeService,
        ISingularAsyncOperationFactory singularAsyncOperationFactory,
        IAsyncMobileRelayCommandFactory asyncMobileRelayCommandFactory)
    {
        _follower = follower;
        _statisticRepository = statisticRepository;
        _tradeStatisticViewModelFactory = tradeStatisticViewModelFactory;
        _dialogService = dialogService;
        _localTimeService = localTimeService;
        ChangeStatisticPeriodCommand = asyncMobileRelayCommandFactory.Create(ChangeStatisticPeriod);
        // The operation is created and started before the update subscription, so the first load
        // does not wait for an update. At this point StatisticPeriod still holds the enum's
        // default value.
        _loadOperation = singularAsyncOperationFactory.Create(nameof(FollowerTradeStatisticCardViewModel), LoadStatistic);
        _loadOperation.Start();
        _statisticsUpdatesSubscription = statisticRepository.SubscribeToStatisticsUpdates(follower, OnStatisticsUpdated);
    }

    public ICopyTradeStatisticViewModel TradeStatisticViewModel
    {
        get => _tradeStatisticViewModel;
        private set => SetProperty(ref _tradeStatisticViewModel, value);
    }

    public TradeStatisticPeriod StatisticPeriod
    {
        get => _statisticPeriod;
        private set => SetProperty(ref _statisticPeriod, value);
    }

    public IMobileCommand ChangeStatisticPeriodCommand { get; }

    /// <summary>
    /// The trade statistic periods are the ROI periods under other names, numbered alike.
    /// </summary>
    public static string ToDisplayName(TradeStatisticPeriod period) => ((StrategyRoiPeriod)period).ToDisplayName();

    private void OnStatisticsUpdated() => _loadOperation.Start();

    private async Task LoadStatistic(IPublicCancellationToken cancellationToken)
    {
        // The start date comes from StatisticPeriod at the moment the load runs, not at the moment
        // it was started.
        var statistic = await _statisticRepository.GetStatisticAsync(_follower, StartOf(StatisticPeriod), cancellationToken);
        // When the token is cancelled the fetched statistic is dropped and the current view model
        // stays in place.
        if (cancellationToken.IsCanceled)
            return;
        // The new view model is published before the old one is disposed, so the bound property is
        // not left holding a disposed object during the swap.
        var previous = TradeStatisticViewModel;
        TradeStatisticViewModel = _tradeStatisticViewModelFactory(statistic);
        previous?.Dispose();
    }

    /// <summary>
    /// All time reaches back as far as the repository takes; the others count back from now.
    /// </summary>
    private DateTime StartOf(TradeStatisticPeriod period)
    {
        // Each period counts back from the same moment. AddMonths and AddYears clamp the day to
        // the target month: one month back from the 31st lands on the last day of a shorter month.
        var now = _localTimeService.LocalUtcNow;
        return period switch
        {
            TradeStatisticPeriod.OneDay => now.AddDays(-1),
            TradeStatisticPeriod.OneWeek => now.AddDays(-7),
            TradeStatisticPeriod.OneMonth => now.AddMonths(-1),
            TradeStatisticPeriod.ThreeMonths => now.AddMonths(-3),
            TradeStatisticPeriod.SixMonths => now.AddMonths(-6),
            TradeStatisticPeriod.OneYear => now.AddYears(-1),
            _ => DateTime.MinValue,
        };
    }

    private async Task ChangeStatisticPeriod()
    {
        var result = await _dialogService.ShowSingleChoiceItemsDialogAsync(MobileStrings.Period, _periods, StatisticPeriod, ToDisplayName,
            AnalyticScreen.FollowerTradeStatisticPeriodDialog);
        // An unsuccessful dialog result, or choosing the period already shown, changes nothing and
        // starts no load.
        if (!result.IsSuccess || result.Value == StatisticPeriod)
            return;
        // The period is set before Start so that the load reads the new value.
        StatisticPeriod = result.Value;
        _loadOperation.Start();
    }

    public override void Dispose()
    {
        // The update subscription goes first, so no update can restart the operation while it is
        // being disposed.
        _statisticsUpdatesSubscription.Dispose();
        _loadOperation.Dispose();
        ChangeStatisticPeriodCommand.Dispose();
        TradeStatisticViewModel?.Dispose();
        base.Dispose();
    }
}
