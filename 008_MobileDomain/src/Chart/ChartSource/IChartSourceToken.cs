/*
 * Defines a disposable handle on one symbol's data for one frame period, exposing load state, a
 * nullable Error and events. LoadHistoryAsync returns void despite its name, so its results reach
 * callers through the events and properties, not through an awaited task.
 */
using Mobile.Domain.ChartFrames;

namespace Mobile.Domain.Chart.ChartSource;

public interface IChartSourceToken : IDisposable
{
	string SymbolName { get; }
	ChartFramePeriod FramePeriod { get; }
	int Count { get; }
	bool IsInitialLoaded { get; }
	bool IsLoading { get; }
	bool HasMoreHistory { get; }
	ChartSourceErrorType? Error { get; }

	void LoadHistoryAsync();

	event Action InitialLoaded;
	event Action<int> HistoryLoaded;
	event Action<int, bool> LiveDataUpdated;
	event Action ErrorHandled;
	event Action IsLoadingChanged;

	void InvokeCommand(IChartSourceCommand command);
}
