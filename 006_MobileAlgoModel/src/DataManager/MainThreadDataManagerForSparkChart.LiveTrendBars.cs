using Core.Tools.Threading.Asserts;
using Mobile.Domain.TrendBars;

namespace Mobile.AlgoModel.DataManager
{
	public sealed partial class MainThreadDataManagerForSparkChart
	{
		/// <summary>
		/// Only the close of a live bar is kept. Bar is raised when the bar is the first tick of a
		/// new bar, after it has been added.
		/// </summary>
		private void AddLiveTrendBarOhlc(in DateTimeKey dateTime, double open, double high, double low, double close, long tickVolume)
		{
			ThreadAssert.IsMain();

			var isNewTrendBar = IsNewTrendBar(in dateTime, OpenTime.LastValue, tickVolume);

			InsertOrUpdateTrendBar(in dateTime, close, InsertTrendBar);

			if (isNewTrendBar)
			{
				RaiseBar();
			}
		}
	}
}
