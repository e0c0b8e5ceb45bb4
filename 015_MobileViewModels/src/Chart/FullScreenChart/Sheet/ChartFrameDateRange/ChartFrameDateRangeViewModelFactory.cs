/*
 * An exported factory that keeps the relay-command factory and alert service and builds one
 * date-range row view model per call. The range and the chart contexts come from the caller.
 */
using Core.Container;
using Mobile.AlgoModel.Chart;
using Mobile.Domain.Chart;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Controls.Alerts;

namespace Mobile.ViewModels.Chart.FullScreenChart.Sheet.ChartFrameDateRange;

[Export(typeof(IChartFrameDateRangeViewModelFactory))]
public sealed class ChartFrameDateRangeViewModelFactory : IChartFrameDateRangeViewModelFactory
{
	private readonly IAlertMessageService _alertMessageService;

	private readonly IMobileRelayCommandFactory _mobileRelayCommandFactory;

	public ChartFrameDateRangeViewModelFactory(IMobileRelayCommandFactory mobileRelayCommandFactory, IAlertMessageService alertMessageService)
	{
		_mobileRelayCommandFactory = mobileRelayCommandFactory;
		_alertMessageService = alertMessageService;
	}

	/// <summary>
	/// Each row gets its own click command and event subscription, so every row created here must
	/// be disposed.
	/// </summary>
	public IChartFrameDateRangeViewModel Create(DateRanges dateRanges, IThreadSafeChartContext threadSafeChartContext, IChartJsonContext chartJsonContext)
	{
		return new ChartFrameDateRangeViewModel(dateRanges, threadSafeChartContext, _mobileRelayCommandFactory, chartJsonContext, _alertMessageService);
	}
}
