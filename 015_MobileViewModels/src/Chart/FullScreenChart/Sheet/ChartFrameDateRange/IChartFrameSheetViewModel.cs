/*
 * A bottom sheet that joins the period sheet and the date-range sheet. Its factory receives both
 * of them already built.
 */
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Services.Analytic;

namespace Mobile.ViewModels.Chart.FullScreenChart.Sheet.ChartFrameDateRange;

public interface IChartFrameSheetViewModel : IBottomSheetViewModel, IAnalyticIdProvider
{
    IChartFramePeriodSheetViewModel Periods { get; }
    IChartFrameDateRangeSheetViewModel DateRanges { get; }
}
