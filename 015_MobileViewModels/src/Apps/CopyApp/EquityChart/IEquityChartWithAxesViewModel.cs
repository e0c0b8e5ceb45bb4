/*
 * An equity chart with X and Y axes. It exposes the equity points, the ROI period (its only
 * settable member) and the two axis view models. Flags report loading, a live account, data
 * availability and chart visibility, the last two kept as separate values.
 */
using System;
using System.Collections.Generic;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Copy.Equity;
using Mobile.Domain.Copy.Roi;
using Mobile.ViewModels.Apps.CopyApp.RoiChartWithAxes;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Chart;
using Mobile.ViewModels.Extensions;
using System.Linq;
using Core.Tools.Threading.SafeFields;
using System.ComponentModel;

namespace Mobile.ViewModels.Apps.CopyApp.EquityChart;

public interface IEquityChartWithAxesViewModel : INotifyPropertyChanged, IDisposable
{
    StrategyRoiPeriod StrategyRoiPeriod { get; set; }
    IReadOnlyList<Equity> Equities { get; }
    bool IsDataAvailable { get; }
    bool IsChartVisible { get; }
    IAxisYViewModel AxisYViewModel { get; }
    IAxisXViewModel AxisXViewModel { get; }
    bool IsLive { get; }
    bool IsLoading { get; }
}
