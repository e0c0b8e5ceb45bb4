/*
 * Coordinates loading chart history from a start date. Request, finish and cancel calls each have
 * a matching event, and TryGetPending gives a non-null start when it succeeds.
 */
using System.Diagnostics.CodeAnalysis;
using Mobile.Domain.ChartFrames;

namespace Mobile.Domain.Chart;

public interface IChartGoToDateTimeMediator
{
	event Action<DateTime, string, ChartFramePeriod>? HistoryLoadForDateTimeRequested;

	void RequestDataUpdate(DateTime startDateTime, string symbolName, ChartFramePeriod period);

	bool TryGetPending([NotNullWhen(true)] out DateTime? startDateTime);

	void NotifyFinishedLoading();

	event Action? LoadingFinished;

	void CancelLoading();

	event Action? LoadingCancelRequested;
}
