/*
 * Declares the read side of the full-screen chart's symbol: the current ISymbol, which may be
 * null, and a Changed event.
 */
using System.Threading.Tasks;
using Core.Container;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Mobile.Domain.Async;
using Mobile.Domain.Extensions;
using System;
using Mobile.Domain.Symbols;

namespace Mobile.ViewModels.Chart.Symbol
{
    public interface IFullScreenChartSymbolProvider
    {
        ISymbol? Symbol { get; }
        event Action? Changed;
    }
}
