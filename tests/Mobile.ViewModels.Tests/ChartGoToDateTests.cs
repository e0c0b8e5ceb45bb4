using Core.Container;
using Core.Tools.Threading.Dispatcher;
using Mobile.AlgoModel.Chart;
using Mobile.Domain.Application.Themes;
using Mobile.Domain.Chart;
using Mobile.Domain.Context;
using Mobile.Domain.Time;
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
/// sheet's symbol and period, and the sheet asks to be closed.
/// </summary>
public class ChartGoToDateTests
{
    [Fact]
    public async Task A_submitted_past_moment_is_requested_for_the_chart_and_a_future_one_is_refused()
    {
        Core.Tools.InfrastructureServices.MainThreadDispatcher = null;
        var now = new DateTime(2026, 12, 15, 9, 30, 0);
        var pushed = new List<object>();
        var container = new ExportContainer([typeof(IChartFrameDateRangeSheetViewModelFactory).Assembly, typeof(Theme).Assembly]);
        container.RegisterInstance(Stub.Of<INavigationService>(("Push", (Func<object[], object>)(args => { pushed.Add(args[0]); return null; }))));
        container.RegisterInstance(Stub.Of<ILocalTimeService>(("LocalNow", now)));
        container.RegisterInstance(Stub.Of<IMainThreadDispatcher>());
        container.RegisterInstance(Stub.Of<ICurrentSymbolContextService>());
        var period = ChartFramePeriodsForPeriodSelector.Items[0];
        var sheet = container.Resolve<IChartFrameDateRangeSheetViewModelFactory>().Create(Stub.Of<IThreadSafeChartContext>(),
            Stub.Of<IChartJsonContext>(("ChartFramePeriodContext", Stub.Of<IChartFramePeriodContext>(("ChartFramePeriod", period)))),
            new SymbolContext(TestSymbols.Create()));
        var closeRequested = new TaskCompletionSource();
        sheet.CloseRequested += () => closeRequested.TrySetResult();
        var requested = new List<(DateTime, string, object)>();
        container.Resolve<IChartGoToDateTimeMediator>().HistoryLoadForDateTimeRequested += (date, symbol, p) => requested.Add((date, symbol, p));

        sheet.GoToCalendarCommand.Execute();
        var dialog = Assert.IsAssignableFrom<IChartGoToDateTimeDialogViewModel>(Assert.Single(pushed));
        dialog.Date = now.AddDays(1);
        Assert.False(dialog.SubmitCommand.CanExecute());
        dialog.Date = now.AddDays(-7);
        dialog.Time = new TimeSpan(12, 0, 0);
        dialog.SubmitCommand.Execute();
        await closeRequested.Task.WaitAsync(TimeSpan.FromSeconds(5));

        Assert.Equal([(new DateTime(2026, 12, 8, 12, 0, 0), "EURUSD", (object)period)], requested);
        Assert.True(container.Resolve<IChartGoToDateTimeMediator>().TryGetPending(out var pending));
        Assert.Equal(new DateTime(2026, 12, 8, 12, 0, 0), pending);
    }
}
