/*
 * Chart of a follower's ROI over a StrategyRoiPeriod, with an X axis of dates and a Y axis of
 * percentages. LoadRois, inherited from the base, starts at the end of the constructor. The
 * overrides below supply the points for a period and fit both axes to them. Both axes come from
 * factories and are owned here, so Dispose releases them before the base.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Core.Container;
using Core.Tools.Cancellation;
using Mobile.Domain.Copy.Followers;
using Mobile.Domain.Copy.Followers.Roi;
using Mobile.Domain.Copy.Roi;
using Mobile.Domain.Time;
using Mobile.ViewModels.Apps.CopyApp.RoiChart;
using Mobile.ViewModels.Extensions;

namespace Mobile.ViewModels.Apps.CopyApp.RoiChartWithAxes;

/// <summary>
/// A follower's ROI points up to now over the chosen period, with the axes that span them.
/// </summary>
[Export(InstanceKind.Transient, typeof(IRoiChartWithAxesViewModel))]
public sealed class FollowerRoiChartWithAxesViewModel : RoiChartViewModelBase, IRoiChartWithAxesViewModel
{
    /// <summary>
    /// Y labels are percentages with at most two decimals: 7.5 gives "7.5%", 10 gives "10%".
    /// </summary>
    private const string YAxisFormatString = "{0:0.##}%";
    private readonly IFollower _follower;
    private readonly IFollowerRoiService _followerRoiService;
    private readonly ILocalTimeService _localTimeService;

    public FollowerRoiChartWithAxesViewModel(IFollower follower, StrategyRoiPeriod strategyRoiPeriod, IFollowerRoiService followerRoiService,
        ILocalTimeService localTimeService, IPrivateCancellationTokenFactory privateCancellationTokenFactory,
        Func<IAxisXViewModel> xViewModelFactory, Func<string, IAxisYViewModel> axisYViewModelFactory)
        : base(strategyRoiPeriod, privateCancellationTokenFactory)
    {
        _follower = follower;
        _followerRoiService = followerRoiService;
        _localTimeService = localTimeService;
        AxisXViewModel = xViewModelFactory();
        AxisYViewModel = axisYViewModelFactory(YAxisFormatString);
        // Called last, so both axes exist before any ROI change sets their ranges.
        LoadRois();
    }

    public IAxisXViewModel AxisXViewModel { get; }

    public IAxisYViewModel AxisYViewModel { get; }

    /// <summary>
    /// The range ends at the local time service's current UTC time, so each load asks for points up
    /// to now.
    /// </summary>
    protected override async Task<IReadOnlyList<Roi>> LoadRoisAsync(StrategyRoiPeriod strategyRoiPeriod, IPublicCancellationToken cancellationToken) =>
        await _followerRoiService.GetRoiAsync(_follower, strategyRoiPeriod, _localTimeService.LocalUtcNow, cancellationToken);

    protected override void OnRoisChanged()
    {
        // Each axis spans the minimum and maximum of the current points. The ROI percentages are
        // cast to decimal before their range is taken.
        AxisXViewModel.MinMax = Rois.Select(roi => roi.DateTime).GetMinMax();
        AxisYViewModel.MinMax = Rois.Select(roi => (decimal)roi.RoiValueInPercent).GetMinMax();
    }

    public override void Dispose()
    {
        AxisXViewModel.Dispose();
        AxisYViewModel.Dispose();
        base.Dispose();
    }
}
