using System;

namespace Mobile.ViewModels.Chart.Trades.Positions
{
	public interface IChartExistingPositionPrototypeViewModel
	{
		void HandleLongTap();
	}
}
