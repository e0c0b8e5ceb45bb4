/*
 * Holds two views of a chart symbol: the main-thread model and the UI-thread snapshot. It exposes
 * the events the symbol provider raises when either one is replaced or when quotes change.
 */
using Core.Container;
using Core.Tools.Threading.Asserts;
using Core.Tools.Extensions;
using System;

namespace Mobile.ViewModels.Chart.Symbol;

[Export(typeof(IChartSymbolWrapper), InstanceKind.UIContext)]
public class ChartSymbolWrapper : IChartSymbolWrapper
{
    public Mobile.Domain.Symbols.ISymbol? MainThreadSymbol { get; private set; }

    public event Action? MainThreadReplaced;

    public IThreadSafeChartSymbol? UIThreadSymbol { get; private set; }

    public event Action? UIThreadQuotesChanged;

    public event Action? UIThreadReplaced;

    public void SetUIThreadSymbol(IThreadSafeChartSymbol chartSymbol)
    {
        // Unlike the main-thread setter, this setter asserts that it runs on the UI thread.
        ThreadAssert.IsUI();
        UIThreadSymbol = chartSymbol.NotNull(nameof(chartSymbol));
    }

    public void SetSymbolModelInMainThread(Mobile.Domain.Symbols.ISymbol symbolModel)
    {
        MainThreadSymbol = symbolModel;
        // MainThreadReplaced fires synchronously on the calling thread, right after the model is
        // stored.
        MainThreadReplaced.Raise();
    }

    public void RaiseQuotesChangedInUIThread()
    {
        UIThreadQuotesChanged.Raise();
    }

    public void RaiseChangedInUIThread()
    {
        UIThreadReplaced.Raise();
    }
}
