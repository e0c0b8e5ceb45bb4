/*
 * Resolves real view models from an ExportContainer given the view-model and theme assemblies,
 * with registered stubs in place of navigation, dialogs, favourites persistence and culture
 * services. Those stubs record what was pushed, closed or shown, and the first test reads that
 * record after each command. The second test resolves the container's own main-thread back stack
 * and makes Push put items on it, so it can check the stack after the sheet's browse item opens
 * the page. Both tests first point the main-thread dispatcher and the thread asserts at the
 * calling thread, and only then run any command.
 */
using Core.Container;
using Core.Tools.Cancellation;
using Core.Tools.Threading.Asserts;
using Core.Tools.Threading.Dispatcher;
using Mobile.AlgoModel.Chart;
using Mobile.Domain.Application.Events;
using Mobile.Domain.Application.Themes;
using Mobile.Domain.Chart;
using Mobile.Domain.ChartFrames;
using Mobile.Domain.Context;
using Mobile.Domain.Localization;
using Mobile.Domain.Repositories.Collections;
using Mobile.ViewModels.Chart.FullScreenChart;
using Mobile.ViewModels.Chart.FullScreenChart.Sheet.ChartFrameDateRange;
using Mobile.ViewModels.Chart.FullScreenChart.ToolsPanel;
using Mobile.ViewModels.Chart.Settings.Period;
using Mobile.ViewModels.FluidOnBoardingRibbon;
using Mobile.ViewModels.Services.Analytic;
using Mobile.ViewModels.Services.Dialogs;
using Mobile.ViewModels.Services.Navigation;
using Mobile.ViewModels.Services.Navigation.BackStack;

namespace Mobile.ViewModels.Tests;

/// <summary>
/// The period selector page, made by the program's container from the period sheet's footer: it opens on the tab of the
/// chart's period; a row's star adds the period to the favourites, refused with its message past the twentieth, or
/// takes it off; a row picked sets the chart's period and closes the page. From the full-screen chart's period sheet the
/// page takes the sheet's place: the sheet leaves the back stack under it.
/// </summary>
public class PeriodSelectorPageTests
{
    [Fact]
    public void The_page_opens_on_the_charts_tab_keeps_twenty_favourites_and_sets_the_picked_period()
    {
        // The commands run on the calling thread; posted work never runs here.
        Core.Tools.InfrastructureServices.MainThreadDispatcher = Stub.Of<IMainThreadDispatcher>(("IsMainThread", true));
        // The test thread is registered as both the main thread and the UI thread, so thread
        // checks made by the commands pass here.
        ThreadAssert.RegisterMainThread(Environment.CurrentManagedThreadId);
        ThreadAssert.RegisterUIThread(Environment.CurrentManagedThreadId);
        var pushed = new List<object>();
        var closed = new List<object>();
        var messages = new List<object>();
        // 19 tick periods, one to nineteen, so exactly one more favourite fits before the
        // twentieth is reached.
        var favorites = new RepositoryItemsCollection<ChartFramePeriod>(Enumerable.Range(1, 19).Select(minutes => (ChartFramePeriod)new TickFramePeriod((Domain.TickCharts.TickBarVolume)minutes)));
        var container = new ExportContainer([typeof(IChartFramePeriodFooterViewModelFactory).Assembly, typeof(Theme).Assembly]);
        // Push records the pushed view model, and TryDisposeAndClose records the closed one;
        // neither touches a real back stack.
        container.RegisterInstance(Stub.Of<INavigationService>(("Push", (Func<object[], object>)(args => { pushed.Add(args[0]); return null; })),
            ("TryDisposeAndClose", (Func<object[], object>)(args => { closed.Add(args[0]); return null; }))));
        container.RegisterInstance(Core.Tools.InfrastructureServices.MainThreadDispatcher);
        container.RegisterInstance<IPrivateCancellationTokenFactory>(new PrivateCancellationTokenFactory());
        container.RegisterInstance<Func<IFluidOnBoardingRibbonViewModel>>(() => Stub.Of<IFluidOnBoardingRibbonViewModel>());
        container.RegisterInstance(Stub.Of<IScreenAnalyticService>());
        container.RegisterInstance(Stub.Of<ICurrentCultureService>(("CurrentCultureChangedEvent", new Event<ICurrentCultureChangedListener>())));
        // args[1] is taken as the message shown; the call answers with a completed task so the
        // command can go on.
        container.RegisterInstance(Stub.Of<IDialogService>(("ShowMessageBoxAsync", (Func<object[], object>)(args => { messages.Add(args[1]); return Task.CompletedTask; }))));
        // The stub reads and writes the same collection, so AddFavorite and RemoveFavorite show up
        // at once in Items and in favorites.Count.
        container.RegisterInstance(Stub.Of<IFavoriteChartFramePeriodPersistenceService>(("Items", favorites),
            ("AddFavorite", (Func<object[], object>)(args => { favorites.Add((ChartFramePeriod)args[0]); return null; })),
            ("RemoveFavorite", (Func<object[], object>)(args => { favorites.Remove((ChartFramePeriod)args[0]); return null; }))));
        // The chart's period lives in this local: the stubbed getter reads it, and the setter
        // replaces it.
        ChartFramePeriod period = new RenkoFramePeriod(20);
        var periodContext = Stub.Of<IChartFramePeriodContext>(("ChartFramePeriod", (Func<object[], object>)(_ => period)),
            ("set_ChartFramePeriod", (Func<object[], object>)(args => period = (ChartFramePeriod)args[0])));
        // The selected sheet context is a bare stub, so no sheet is selected.
        var chartContext = Stub.Of<IThreadSafeChartContext>(("SelectedSheetContext", Stub.Of<IThreadSafeContext<ChartSheetKind?>>()));

        // The footer's click builds the period selector page and pushes it, which puts it in
        // pushed.
        container.Resolve<IChartFramePeriodFooterViewModelFactory>().Create(chartContext, periodContext, Stub.Of<IChartJsonContext>()).ClickCommand.Execute();
        var page = Assert.IsAssignableFrom<IPeriodSelectorTabbedViewModel>(Assert.Single(pushed));
        var tab = Assert.IsAssignableFrom<IPeriodSelectorTabViewModel>(page.SelectedTabViewModel);
        var row20 = tab.Items.Single(row => row.Period == new RenkoFramePeriod(20));
        var row25 = tab.Items.Single(row => row.Period == new RenkoFramePeriod(25));
        // Five tabs in all, opened on Renko because the chart's period is Renko 20; that row is
        // selected and not yet a favourite.
        Assert.Equal(("Renko", 5, true, false), (tab.Title, page.TabViewModelCollection.Count, row20.IsSelected, row20.IsFavorite));

        // Worked: 19 favourites plus Renko 20 makes 20, so Renko 25 would be the 21st; it is
        // refused with the dialog message and stays off.
        row20.ToggleFavoriteCommand.Execute();
        row25.ToggleFavoriteCommand.Execute();
        Assert.Equal((20, true, false), (favorites.Count, row20.IsFavorite, row25.IsFavorite));
        Assert.Equal(["You exceed maximum amount of favourites timeframes."], messages);
        // Taking Renko 20 off brings the count back to 19, so Renko 25 now fits and becomes a
        // favourite.
        row20.ToggleFavoriteCommand.Execute();
        row25.ToggleFavoriteCommand.Execute();
        Assert.Equal((false, true), (row20.IsFavorite, row25.IsFavorite));

        // Picking the row writes Renko 25 through the context setter and then closes the page.
        row25.SelectCommand.Execute();
        Assert.Equal(new RenkoFramePeriod(25), period);
        Assert.Equal([page], closed);
    }

    [Fact]
    public void All_periods_on_the_full_screen_charts_period_sheet_takes_the_sheet_off_under_the_page()
    {
        Core.Tools.InfrastructureServices.MainThreadDispatcher = Stub.Of<IMainThreadDispatcher>(("IsMainThread", true));
        ThreadAssert.RegisterMainThread(Environment.CurrentManagedThreadId);
        ThreadAssert.RegisterUIThread(Environment.CurrentManagedThreadId);
        // The contexts' values are set at once (a value set through a Func<T> answers its Task<T>).
        var inline = (Func<object[], object>)(args =>
        {
            var work = (Delegate)args[0];
            var result = work.DynamicInvoke();
            return work is Action ? Task.CompletedTask : typeof(Task).GetMethod(nameof(Task.FromResult))!.MakeGenericMethod(work.Method.ReturnType).Invoke(null, [result]);
        });
        var container = new ExportContainer([typeof(IChartFramePeriodFooterViewModelFactory).Assembly, typeof(Theme).Assembly]);
        // The back stack comes from the container, so the Push stub below and the test read the
        // same stack.
        var backStack = container.Resolve<IMainThreadBackStack>();
        // Push wraps the view model in a back-stack item made by a BackStackItemFactory over the
        // same container, passing null as its second argument, and puts it straight on the stack.
        container.RegisterInstance(Stub.Of<INavigationService>(("Push", (Func<object[], object>)(args => { backStack.Push(new BackStackItemFactory(container, null).Create((Base.INavigatableViewModel)args[0])); return null; }))));
        container.RegisterInstance(Core.Tools.InfrastructureServices.MainThreadDispatcher);
        container.RegisterInstance(Stub.Of<Core.Tools.Services.IKillApplicationService>());
        container.RegisterInstance(Stub.Of<Services.CurrentSymbol.ICurrentSymbolContextService>());
        container.RegisterInstance(Stub.Of<IScreenAnalyticService>());
        container.RegisterInstance<IPrivateCancellationTokenFactory>(new PrivateCancellationTokenFactory());
        container.RegisterInstance<Func<IFluidOnBoardingRibbonViewModel>>(() => Stub.Of<IFluidOnBoardingRibbonViewModel>());
        container.RegisterInstance(Stub.Of<ICurrentCultureService>(("CurrentCultureChangedEvent", new Event<ICurrentCultureChangedListener>())));
        container.RegisterInstance(Stub.Of<IFavoriteChartFramePeriodPersistenceService>(("Items", new RepositoryItemsCollection<ChartFramePeriod>([]))));
        // Both dispatchers given to the chart context run work through inline, so context values
        // are set before the next line runs.
        container.RegisterInstance<IThreadSafeChartContext>(new ThreadSafeChartContext(null, SelectedToolsPanel.Main, null, default, default, new(), new(),
            Stub.Of<IMainThreadDispatcher>(("ExecuteAsync", inline)), Stub.Of<IUIThreadDispatcher>(("ExecuteAsync", inline))));
        // The chart starts on the first period the period selector lists.
        container.RegisterInstance(Stub.Of<IChartFramePeriodContext>(("ChartFramePeriod", ChartFramePeriodsForPeriodSelector.Items[0])));
        // The JSON context hands back the period context resolved just above, so both refer to one
        // instance.
        container.RegisterInstance(Stub.Of<IChartJsonContext>(("ChartFramePeriodContext", container.Resolve<IChartFramePeriodContext>())));
        container.RegisterInstance<ISymbolContext>(new SymbolContext(TestSymbols.Create()));

        // Showing chart frames pushes the period sheet, which is the only item on the stack.
        container.Resolve<IChartMainToolsPanelViewModel>().ShowChartFramesCommand.Execute();
        var sheet = Assert.IsAssignableFrom<IChartFrameSheetViewModel>(Assert.Single(backStack.MainThreadBackStack).ViewModel);
        // Browsing all periods from the sheet pushes the page and takes the sheet off.
        sheet.Periods.BrowsePeriodsItem.ClickCommand.Execute();

        // The stack still holds exactly one item, and it is the page, so the sheet did not stay
        // under it.
        Assert.IsAssignableFrom<IPeriodSelectorTabbedViewModel>(Assert.Single(backStack.MainThreadBackStack).ViewModel);
    }
}
