/*
 * All three parts of the card are tied together by one period context. Each period item receives
 * that context. When the context's value changes, OnSelectedPeriodChanged pushes it to both the
 * ROI chart and the equity chart. Mode picks which chart is shown, and the two commands set it.
 * The charts, the period items and the commands are made once in the constructor and are disposed
 * with the card.
 */
using System.Collections.ObjectModel;
using System.Linq;
using Core.Binding.Core;
using Core.Container;
using Mobile.Domain.Context;
using Mobile.Domain.Copy.Followers;
using Mobile.Domain.Copy.Roi;
using Mobile.ViewModels.Apps.CopyApp.EquityChart;
using Mobile.ViewModels.Apps.CopyApp.RoiChart;
using Mobile.ViewModels.Apps.CopyApp.RoiChartWithAxes;
using Mobile.ViewModels.Apps.CopyApp.StrategyProviders.Details.Tabs.Overview;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Commands;

namespace Mobile.ViewModels.Apps.CopyApp.Copying.Details.Tabs.Performance.RoiChartCard;

/// <summary>
/// The follower's ROI chart and equity chart over one period, shown one at a time (ROI first); every period is offered
/// and choosing one reloads both charts. Both start on the default period of an extended chart.
/// </summary>
[Export(InstanceKind.Transient, typeof(IFollowerRoiCardViewModel))]
public sealed class FollowerRoiCardViewModel : ViewModel, IFollowerRoiCardViewModel
{
    /// <summary>
    /// The order of this array is the order of the period list, with All first.
    /// </summary>
    private static readonly StrategyRoiPeriod[] _periods =
    [
        StrategyRoiPeriod.All, StrategyRoiPeriod.OneDay, StrategyRoiPeriod.OneWeek, StrategyRoiPeriod.OneMonth,
        StrategyRoiPeriod.ThreeMonths, StrategyRoiPeriod.SixMonths, StrategyRoiPeriod.OneYear,
    ];

    private readonly IContext<StrategyRoiPeriod> _selectedPeriodContext;
    private RoiCardMode _mode;

    public FollowerRoiCardViewModel(IFollower follower,
        Func<IFollower, StrategyRoiPeriod, IRoiChartWithAxesViewModel> roiChartFactory,
        IEquityChartViewModelFactory equityChartViewModelFactory,
        IRoiPeriodViewModelFactory roiPeriodViewModelFactory,
        IMobileRelayCommandFactory mobileRelayCommandFactory)
    {
        // The context starts on the default period, and the ROI chart is created from that same
        // value, so the list and the chart agree before any choice is made.
        _selectedPeriodContext = new Context<StrategyRoiPeriod>(RoiChartConstants.DefaultExtendedRoiChartStatisticPeriod);
        RoiChartViewModel = roiChartFactory(follower, _selectedPeriodContext.Value);
        EquityChartWithAxesViewModel = equityChartViewModelFactory.CreateFollowerEquityChartViewModel(follower);
        // Every period item gets the same _selectedPeriodContext; that context is the only link
        // between the list and the charts.
        StatisticPeriodsList = new ObservableCollection<IRoiPeriodViewModel>(
            _periods.Select(period => roiPeriodViewModelFactory.Create(period, _selectedPeriodContext)));
        SelectRoiCommand = mobileRelayCommandFactory.Create(() => Mode = RoiCardMode.Roi);
        SelectEquityCommand = mobileRelayCommandFactory.Create(() => Mode = RoiCardMode.Equity);
        // The handler is attached last, after both charts exist, because it writes to both.
        _selectedPeriodContext.ValueChanged += OnSelectedPeriodChanged;
    }

    public RoiCardMode Mode
    {
        get => _mode;
        set => SetProperty(ref _mode, value);
    }

    public IRoiChartWithAxesViewModel RoiChartViewModel { get; }

    public IEquityChartWithAxesViewModel EquityChartWithAxesViewModel { get; }

    public ObservableCollection<IRoiPeriodViewModel> StatisticPeriodsList { get; }

    public IMobileCommand SelectRoiCommand { get; }

    public IMobileCommand SelectEquityCommand { get; }

    private void OnSelectedPeriodChanged()
    {
        // Both charts take the period from the same context value, so one change moves them
        // together.
        RoiChartViewModel.StrategyRoiPeriod = _selectedPeriodContext.Value;
        EquityChartWithAxesViewModel.StrategyRoiPeriod = _selectedPeriodContext.Value;
    }

    public override void Dispose()
    {
        _selectedPeriodContext.ValueChanged -= OnSelectedPeriodChanged;
        // Everything disposed here was created in the constructor, so none of it needs a null
        // check.
        RoiChartViewModel.Dispose();
        EquityChartWithAxesViewModel.Dispose();
        foreach (var period in StatisticPeriodsList)
            period.Dispose();
        SelectRoiCommand.Dispose();
        SelectEquityCommand.Dispose();
        base.Dispose();
    }
}
