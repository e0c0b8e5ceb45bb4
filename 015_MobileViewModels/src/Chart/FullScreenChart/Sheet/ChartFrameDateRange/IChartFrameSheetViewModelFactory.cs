/*
 * Wraps an existing period sheet and date-range sheet into one frame bottom sheet.
 */
namespace Mobile.ViewModels.Chart.FullScreenChart.Sheet.ChartFrameDateRange;

public interface IChartFrameSheetViewModelFactory
{
    IChartFrameSheetViewModel Create(IChartFramePeriodSheetViewModel periodSheetViewModel, IChartFrameDateRangeSheetViewModel dateRangeViewModel);
}
