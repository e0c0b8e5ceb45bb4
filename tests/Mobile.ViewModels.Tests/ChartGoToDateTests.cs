/*
 * Checks the chart's go to date flow, and checks that the view port keeps its left edge when older
 * bars load. The first test takes the date range sheet from the program's container, follows its
 * command to the pushed dialog, submits a past moment and reads the request from the mediator the
 * container gives out. The second drives a view port controller with a data manager stub whose
 * record count and event handlers the test controls. It also uses a time stub that maps indexes to
 * moments the way a chart would after history is prepended.
 */
using Core.Container;
using Mobile.Domain.Application.Events;
using Core.Tools.Threading.Asserts;
using Core.Tools.Threading.Dispatcher;
using Mobile.AlgoModel.Chart;
using Mobile.AlgoModel.DataManager;
using Mobile.Domain.Application.Themes;
using Mobile.Domain.Chart;
using Mobile.Domain.Context;
using Mobile.Domain.Time;
using Mobile.Domain.TrendBars.ExtrapolationBars;
using Mobile.Domain.ValueSources;
using Mobile.ViewModels.Chart;
using Mobile.ViewModels.Chart.Context;
using Mobile.ViewModels.Chart.Context.ViewPort;
using Mobile.ViewModels.Chart.Panels;
using Mobile.ViewModels.Chart.FullScreenChart;
using Mobile.ViewModels.Chart.FullScreenChart.Sheet.ChartFrameDateRange;
using Mobile.ViewModels.Chart.Settings.Period;
using Mobile.ViewModels.Dialogs.ChartGoToDateTime;
using Mobile.ViewModels.Services.CurrentSymbol;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.ViewModels.Tests;

/// <summary>
/// Go to date on the chart's date range sheet, made by the program's container: its command pushes the date and time
/// dialog, which refuses a moment in the future; the moment submitted reaches the chart sources' mediator for the
/// sheet's symbol and period, and the sheet asks to be closed. The chart shown from a moment at its left edge loads older
/// bars and keeps that moment at the left.
/// </summary>
public class ChartGoToDateTests
{
    [Fact]
    public async Task A_submitted_past_moment_is_requested_for_the_chart_and_a_future_one_is_refused()
    {
        Core.Tools.InfrastructureServices.MainThreadDispatcher = null;
        // The stubbed local now; the dialog measures the future from this moment.
        var now = new DateTime(2026, 12, 15, 9, 30, 0);
        var pushed = new List<object>();
        var container = new ExportContainer([typeof(IChartFrameDateRangeSheetViewModelFactory).Assembly, typeof(Theme).Assembly]);
        // Push records the view model it is given instead of showing it.
        container.RegisterInstance(Stub.Of<INavigationService>(("Push", (Func<object[], object>)(args => { pushed.Add(args[0]); return null; }))));
        container.RegisterInstance(Stub.Of<ILocalTimeService>(("LocalNow", now)));
        container.RegisterInstance(Stub.Of<IMainThreadDispatcher>());
        container.RegisterInstance(Stub.Of<ICurrentSymbolContextService>());
        // The first of the selector's periods, which the sheet is expected to report.
        var period = ChartFramePeriodsForPeriodSelector.Items[0];
        // The sheet's symbol comes from the test symbol, whose name is EURUSD.
        var sheet = container.Resolve<IChartFrameDateRangeSheetViewModelFactory>().Create(Stub.Of<IThreadSafeChartContext>(),
            Stub.Of<IChartJsonContext>(("ChartFramePeriodContext", Stub.Of<IChartFramePeriodContext>(("ChartFramePeriod", period)))),
            new SymbolContext(TestSymbols.Create()));
        var closeRequested = new TaskCompletionSource();
        // TrySetResult is used so that a repeated close request does not throw.
        sheet.CloseRequested += () => closeRequested.TrySetResult();
        var requested = new List<(DateTime, string, object)>();
        // The mediator comes from the same container, so it is the one the sheet's dialog reaches.
        container.Resolve<IChartGoToDateTimeMediator>().HistoryLoadForDateTimeRequested += (date, symbol, p) => requested.Add((date, symbol, p));

        sheet.GoToCalendarCommand.Execute();
        var dialog = Assert.IsAssignableFrom<IChartGoToDateTimeDialogViewModel>(Assert.Single(pushed));
        // A day after now cannot be submitted.
        dialog.Date = now.AddDays(1);
        Assert.False(dialog.SubmitCommand.CanExecute());
        dialog.Date = now.AddDays(-7);
        // The dialog's date and time are joined into one moment, seven days back at 12:00.
        dialog.Time = new TimeSpan(12, 0, 0);
        dialog.SubmitCommand.Execute();
        // Waits up to five seconds for the sheet to ask to be closed.
        await closeRequested.Task.WaitAsync(TimeSpan.FromSeconds(5));

        Assert.Equal([(new DateTime(2026, 12, 8, 12, 0, 0), "EURUSD", (object)period)], requested);
        // After the request, the mediator still keeps the requested moment as pending.
        Assert.True(container.Resolve<IChartGoToDateTimeMediator>().TryGetPending(out var pending));
        Assert.Equal(new DateTime(2026, 12, 8, 12, 0, 0), pending);
    }

    [Fact]
    public void Older_bars_loaded_before_the_first_shown_bar_keep_it_at_the_left()
    {
        // Registers the test thread as both the main and the UI thread, so the controller's thread
        // checks pass.
        ThreadAssert.RegisterMainThread(Environment.CurrentManagedThreadId);
        ThreadAssert.RegisterUIThread(Environment.CurrentManagedThreadId);
        // 100 bars of 15 minutes, then 500 older ones before them; 100 bars of 10 px fit the 1000 px width.
        var count = 100;
        // The moment of the first bar while 100 bars are loaded.
        var first = new DateTime(2026, 12, 14, 12, 0, 0);
        // The stub's add handlers fill these in, so the test raises the data manager's events
        // itself.
        Action allChanged = null, beforeChanged = null;
        // RecordCount reads count when it is called, so the event raised after count changes sees
        // 600 bars.
        var dataManager = Stub.Of<IUIThreadReadOnlyDataManager>(("RecordCount", (Func<object[], object>)(_ => count)), ("IsHistoryLoaded", true),
            ("add_AllDataSeriesChanged", (Func<object[], object>)(args => allChanged = (Action)args[0])),
            ("add_BeforeHistoricalDataChanged", (Func<object[], object>)(args => beforeChanged = (Action)args[0])));
        var viewPort = new ViewPort();
        // The time stub maps index i to first plus 15 × (i − count + 100) minutes, and back again:
        // with 100 bars, index 0 is first, and with 600 bars, index 500 is first.
        var chartContext = Stub.Of<IChartContext>(("UIThreadDataManager", dataManager), ("ViewPort", viewPort),
            ("ChartJsonContext", Stub.Of<IChartJsonContext>()), ("ZoomParameters", new ZoomParameters(5, 5, 1)),
            ("ZoomParametersChangedEvent", new Event<IZoomParametersChangedListener>()),
            ("Mode", Stub.Of<IVariableValueSource<ChartMode>>(("Value", ChartMode.DragOrZoom))),
            ("DateTimeCalculationService", Stub.Of<IDateTimeCalculationService>(
                ("GetInterpolatedOpenTime", (Func<object[], object>)(args => first.AddMinutes(15 * ((int)args[0] - count + 100)))),
                ("GetIndexByInterpolatedOpenTime", (Func<object[], object>)(args => (int?)(((DateTime)args[0] - first).TotalMinutes / 15) + count - 100)))));
        var container = new ExportContainer([typeof(IViewPortControllerFactory).Assembly, typeof(Theme).Assembly]);
        container.RegisterInstance(Stub.Of<IMainThreadDispatcher>());
        // The program's factory makes the controller over the stubbed chart context and a real
        // view port.
        var controller = container.Resolve<IViewPortControllerFactory>().Create(chartContext, viewPort);
        controller.HorizontalSizeProvider.WidthInPixels = 1000;
        // The first full load, with 100 bars.
        allChanged();

        // Puts index 0, the first bar, at the left edge.
        controller.UpdatePosition(new ChartXCoordinate(0), CoercionMode.Default);
        // Raised while count is still 100, before the older bars are counted.
        beforeChanged();
        count = 600;
        allChanged();

        // Once 600 bars are loaded, 500 is the first bar's index, so the same moment is still at
        // the left.
        Assert.Equal(500, viewPort.XCoordinate.Index);
    }
}
