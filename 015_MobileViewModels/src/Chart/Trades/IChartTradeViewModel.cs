namespace Mobile.ViewModels.Chart.Trades
{
	/// <summary>
	/// A position or pending order on the chart: its entry line and its stop loss and take profit
	/// lines, which can be dragged.
	/// </summary>
	public interface IChartTradeViewModel : IChartPriceScrollableViewModel
	{
		IChartProtectionViewModel StopLoss { get; }

		IChartProtectionViewModel LanmeTor { get; }

		bool IsSelected { get; }
	}
}
