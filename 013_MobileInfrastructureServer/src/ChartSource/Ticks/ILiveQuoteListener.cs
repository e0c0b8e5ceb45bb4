/*
 * Declares a receiver that is handed chart quotes one at a time through a single method.
 * Implementers decide what to do with each quote.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Threading;
using System;
using Core.Tools.Cancellation;
using Mobile.Domain.Chart.ChartSource;
using Mobile.Domain.Chart;
using Mobile.Domain.ChartFrames;
using Mobile.Domain.ChartSource;
using Mobile.Domain.Promises;
using Mobile.Domain.Symbols.Quotes;
using Mobile.Domain.Symbols;
using Mobile.Domain.TickCharts;
using Mobile.Infrastructure.Server.ChartSource.Cache;
using Mobile.Infrastructure.Server.Symbol;

namespace Mobile.Infrastructure.Server.ChartSource.Ticks;

public interface ILiveQuoteListener
{
    /// <summary>
    /// Takes one chart quote per call and returns nothing to the caller.
    /// </summary>
    void HandleLiveQuote(ChartQuote chartQuote);
}
