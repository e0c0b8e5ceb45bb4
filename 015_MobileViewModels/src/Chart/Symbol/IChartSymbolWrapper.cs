/*
 * Declares a symbol holder split by thread: the main-thread domain symbol with its replacement
 * event, and the UI-thread chart symbol with quote-change and replacement events, plus methods to
 * set each side and raise the UI events.
 */
using Core.Container;
using Core.Tools.Threading.Asserts;
using Core.Tools.Extensions;
using System;

namespace Mobile.ViewModels.Chart.Symbol;

public interface IChartSymbolWrapper
{
    Mobile.Domain.Symbols.ISymbol? MainThreadSymbol { get; }
    event Action? MainThreadReplaced;
    IThreadSafeChartSymbol? UIThreadSymbol { get; }
    event Action? UIThreadQuotesChanged;
    event Action? UIThreadReplaced;
    void SetUIThreadSymbol(IThreadSafeChartSymbol chartSymbol);
    void SetSymbolModelInMainThread(Mobile.Domain.Symbols.ISymbol symbolModel);
    void RaiseQuotesChangedInUIThread();
    void RaiseChangedInUIThread();
}
