using Core.Binding.Core;
using Core.Tools.NotifyPropertyChanged;
using Mobile.ViewModels.Apps.CopyApp.StrategyProviders.Details.Tabs.Overview;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace Mobile.ViewModels.Apps.CopyApp.Copying.Details.Tabs.Performance.RoiChartCard;

/// <summary>
/// Card for the ROI and equity charts; disposable, so its owner must release it.
/// </summary>
public interface IFollowerRoiCardViewModel : IViewModel, INotifyPropertyChanged, IDisposable
{
    /// <summary>
    /// Settable directly as well as through the two select commands below.
    /// </summary>
    RoiCardMode Mode { get; set; }

    /// <summary>
    /// Gets ViewModel of RoiChart or SingleChart for equity and balance
    /// </summary>
    RoiChartWithAxes.IRoiChartWithAxesViewModel RoiChartViewModel { get; }

    EquityChart.IEquityChartWithAxesViewModel EquityChartWithAxesViewModel { get; }

    /// <summary>
    /// Gets ViewModels for all periods in Roi chart
    /// </summary>
    ObservableCollection<IRoiPeriodViewModel> StatisticPeriodsList { get; }

    /// <summary>
    /// Gets command for selecting Roi mode
    /// </summary>
    IMobileCommand SelectRoiCommand { get; }

    /// <summary>
    /// Gets command for selecting Equity mode
    /// </summary>
    IMobileCommand SelectEquityCommand { get; }
}
