/*
 * Supplies a chart with a symbol looked up by name and splits the work across two threads. The
 * repository and the symbol model are used on the main thread, and a snapshot of digits and quotes
 * is passed to the UI thread. Construction on the UI thread posts initialisation to the main
 * thread. That step waits for the repository to be ready, fetches the model and subscribes to its
 * quote changes. Each main-thread handler copies the values it needs before posting to the UI
 * thread, where the wrapper's events are raised.
 */
using Core.Container;
using Core.Tools.Threading.Asserts;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Core.Tools.Threading.Dispatcher;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Extensions;
using Mobile.Domain.Promises;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.Promises;
using Mobile.Domain.Symbols.Quotes;
using Mobile.ViewModels.Instrumentation.ThreadZone;
using System;

namespace Mobile.ViewModels.Chart.Symbol;

[UIThreadZone]
[Export(typeof(IChartSymbolProvider), InstanceKind.UIContext)]
public class ChartSymbolProvider : IChartSymbolProvider, IDisposable
{
    private readonly IMainThreadDispatcher _mainThreadDispatcher;
    private readonly string _symbolName;
    private readonly Lazy<ISymbolRepository> _symbolRepository;
    private readonly IUIThreadDispatcher _uiThreadDispatcher;
    /// <summary>
    /// Null until the first lookup succeeds; it is swapped and read by the main-thread handlers.
    /// </summary>
    private ISymbol? _symbolModel;

    /// <summary>
    /// Created and updated by callbacks posted to the UI dispatcher.
    /// </summary>
    private ThreadSafeChartSymbol? _threadSafeChartSymbol;

    public ChartSymbolProvider(
        string symbolName,
        Lazy<ISymbolRepository> symbolRepository,
        IMainThreadDispatcher mainThreadDispatcher,
        IUIThreadDispatcher uiThreadDispatcher,
        Func<IChartSymbolWrapper> chartSymbolWrapperFactory)
    {
        ThreadAssert.IsUI();

        _symbolName = symbolName;
        _symbolRepository = symbolRepository;
        _mainThreadDispatcher = mainThreadDispatcher;
        _uiThreadDispatcher = uiThreadDispatcher;
        SymbolWrapper = chartSymbolWrapperFactory();

        // Subscribing to Ready and checking IsReady in the same main-thread step covers both
        // orders: a repository that is already ready is queried at once, and one that becomes
        // ready later triggers the query through the event.
        _mainThreadDispatcher.ExecuteAsync(
            () =>
            {
                _symbolRepository.Value.Ready += OnSymbolRepositoryReady;

                if (symbolRepository.Value.IsReady)
                {
                    GetSymbolAsync();
                }
            },
            nameof(ChartSymbolProvider) + ".Initialize",
            DispatcherPriority.High
        );
    }

    public IChartSymbolWrapper SymbolWrapper { get; }

    private void GetSymbolAsync()
    {
        _symbolRepository.Value.GetSymbolModelByName(_symbolName, PublicCancellationToken.None).OnSuccess(OnSymbolObtainedMainThread);
    }

    private void OnSymbolRepositoryReady()
    {
        GetSymbolAsync();
    }

    private void OnSymbolObtainedMainThread(GetSymbolModelPromiseResult result)
    {
        // A repeated lookup, for example after Ready fires again, would otherwise leave the old
        // model's handler attached and deliver quote updates twice.
        if (_symbolModel is not null)
        {
            _symbolModel.QuotesChanged -= OnQuotesChangedMainThread;
        }

        _symbolModel = result.SymbolModel;
        _symbolModel.QuotesChanged += OnQuotesChangedMainThread;
        SymbolWrapper.SetSymbolModelInMainThread(_symbolModel);

        // These values are read on the main thread and captured, so the UI-thread callback never
        // touches the symbol model.
        DigitsInfo digitsInfo = _symbolModel.DigitsInfo;
        Quote? ask = _symbolModel.Ask;
        Quote? bid = _symbolModel.Bid;
        _uiThreadDispatcher.ExecuteAsync(
            () => OnSymbolObtainedUIThread(digitsInfo, ask, bid),
            nameof(ChartSymbolProvider) + "." + nameof(OnSymbolObtainedUIThread),
            DispatcherPriority.High
        );
    }

    private void OnSymbolObtainedUIThread(DigitsInfo digitsInfo, Quote? ask, Quote? bid)
    {
        _threadSafeChartSymbol = new ThreadSafeChartSymbol(digitsInfo, ask, bid);
        SymbolWrapper.SetUIThreadSymbol(_threadSafeChartSymbol);

        // The replacement is announced before the quotes, so listeners see the new symbol before
        // the quote event.
        SymbolWrapper.RaiseChangedInUIThread();
        SymbolWrapper.RaiseQuotesChangedInUIThread();
    }

    private void OnQuotesChangedMainThread(QuoteType quoteType)
    {
        // This is non-null because the handler is attached only after _symbolModel is assigned.
        Quote? ask = _symbolModel!.Ask;
        Quote? bid = _symbolModel.Bid;

        _uiThreadDispatcher.ExecuteAsync(
            () => OnQuotesChanged(ask, bid),
            nameof(ChartSymbolProvider) + "." + nameof(OnQuotesChanged),
            DispatcherPriority.High
        );
    }

    private void OnQuotesChanged(Quote? ask, Quote? bid)
    {
        // Expects the initial snapshot callback to have already run and created the symbol.
        _threadSafeChartSymbol!.Ask = ask;
        _threadSafeChartSymbol.Bid = bid;
        SymbolWrapper.RaiseQuotesChangedInUIThread();
    }

    public void Dispose()
    {
        // Unsubscription is posted to the main thread, where the subscriptions were made, so it
        // may finish after Dispose returns.
        _mainThreadDispatcher.ExecuteAsync(
            () =>
            {
                _symbolRepository.Value.Ready -= OnSymbolRepositoryReady;

                if (_symbolModel is not null)
                {
                    _symbolModel.QuotesChanged -= OnQuotesChangedMainThread;
                }
            },
            nameof(ChartSymbolProvider) + "." + nameof(Dispose),
            DispatcherPriority.High
        );
    }
}
