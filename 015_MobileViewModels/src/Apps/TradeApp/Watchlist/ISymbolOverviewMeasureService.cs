/*
 * Measures elapsed milliseconds per symbol, with start and stop calls, a started flag and a stop
 * event.
 */
using System;

namespace Mobile.ViewModels.Apps.TradeApp.Watchlist;

public interface ISymbolOverviewMeasureService
{
    long ElapsedMilliseconds { get; }
    bool IsStarted { get; }

    void Start(string symbolName);
    void Stop();

    event Action<string, long> MeasureStopped;
}
