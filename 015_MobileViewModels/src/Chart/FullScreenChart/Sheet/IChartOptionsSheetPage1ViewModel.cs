/*
 * The first options tab. It holds boolean rows for Ask, Bid, Orders, Positions, Price Alerts,
 * Targets, Tick Volume and Period Separators, and each of these shares its name with a boolean
 * context in IThreadSafeChartContext.
 */
using Core.Tools.NotifyPropertyChanged;
using Mobile.ViewModels.Base.Tabs;
using Mobile.ViewModels.Chart.Options;

namespace Mobile.ViewModels.Chart.FullScreenChart.Sheet;

public interface IChartOptionsSheetPage1ViewModel : ITabViewModel
{
    IChartBooleanOptionViewModel Ask { get; }
    IChartBooleanOptionViewModel Bid { get; }
    IChartBooleanOptionViewModel Orders { get; }
    IChartBooleanOptionViewModel Positions { get; }
    IChartBooleanOptionViewModel PriceAlerts { get; }
    IChartBooleanOptionViewModel Targets { get; }
    IChartBooleanOptionViewModel TickVolume { get; }
    IChartBooleanOptionViewModel PeriodSeparators { get; }

    /// <summary>
    /// This receives the flag that the owning IChartOptionsSheetViewModel.Initialize takes, which
    /// is named after the position and order options.
    /// </summary>
    void Initialize(bool showPositionsAndOrdersOptions);
}
