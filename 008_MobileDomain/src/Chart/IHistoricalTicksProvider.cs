/*
 * Declares a tick-history loader that takes a task and reports an array of ticks with a DateTime
 * through Loaded.
 */
namespace Mobile.Domain.Chart
{
	public interface IHistoricalTicksProvider
	{
		event System.Action<IHistoricalTicksProvider, Mobile.Domain.TickData.ITickData[], System.DateTime> Loaded;

		void StopLoading();
		void GetTickData(LoadTickDataTask task);
	}
}
