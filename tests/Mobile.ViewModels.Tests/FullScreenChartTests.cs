/*
 * Four tests each build chart or workspace view models and check one effect. The full-screen page
 * writes its symbol into the chart's JSON context when it initializes. An indicator panel's scale
 * precision follows the chart symbol's digits. Clicking the targets option updates both the JSON
 * options and the live chart context's values on both threads. A failed workspace creation shows
 * an error dialog. Tests that touch threads first register the current thread and set the global
 * main-thread dispatcher, since the view models read both.
 */
using Core.Tools;
using Core.Tools.Cancellation;
using Core.Tools.Tasks;
using Core.Tools.Threading.Asserts;
using Core.Tools.Threading.Dispatcher;
using Mobile.AlgoModel.Chart;
using Mobile.Domain.Application.Events;
using Mobile.Domain.Chart.JsonObjects;
using Mobile.Domain.Chart.Settings;
using Mobile.Domain.Chart.Workspaces;
using Mobile.Domain.Context;
using Mobile.Domain.Localization;
using Mobile.Domain.Repositories.Collections.Sorting;
using Mobile.Domain.Symbols;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Apps.TradeApp.Charts;
using Mobile.ViewModels.Apps.TradeApp.FindSymbol;
using Mobile.ViewModels.Chart;
using Mobile.ViewModels.Chart.Context;
using Mobile.ViewModels.Chart.FullScreenChart;
using Mobile.ViewModels.Chart.Options;
using Mobile.ViewModels.Chart.Panels.Indicators;
using Mobile.ViewModels.Chart.Panels.ScalePrecision;
using Mobile.ViewModels.Chart.Symbol;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Commands.Navigation;
using Mobile.ViewModels.Instrumentation.Collections;
using Mobile.ViewModels.PickerPage;
using Mobile.ViewModels.Services.Dialogs;
using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.Tests;

/// <summary>
/// The full-screen chart: opened for a watchlist row, its chart (whose name the header reads) takes the row's symbol; an
/// oscillator's panel shows its values with the symbol's digits; an option turned off in the options sheet reaches the
/// open chart at once.
/// </summary>
public class FullScreenChartTests
{
    [Fact]
    public async Task A_chart_opened_for_a_row_names_the_row_symbol()
    {
        ThreadAssert.RegisterMainThread(Environment.CurrentManagedThreadId);
        InfrastructureServices.MainThreadDispatcher = Stub.Of<IMainThreadDispatcher>();
        var symbolName = "US500";
        // The context's SymbolName getter and setter share the local symbolName, so the assert
        // sees whatever the page writes. It starts as "US500" so that a page that writes nothing
        // fails.
        var chartJsonContext = Stub.Of<IChartJsonContext>(("SymbolName", (Func<object[], object>)(_ => symbolName)),
            ("set_SymbolName", (Func<object[], object>)(args => symbolName = (string)args[0])));
        using var page = new PhoneFullScreenChartViewModel(chartJsonContext, new SymbolContext(TestSymbols.Create(bid: 1.1m, ask: 1.1002m)),
            Stub.Of<Chart.Symbol.IFullScreenChartSymbolSetter>(), Stub.Of<IChartViewModelFactory>(), Stub.Of<IThreadSafeChartContextFactory>(("Create", (Func<object[], object>)(_ => Stub.Of<IThreadSafeChartContext>()))),
            (_, _) => Stub.Of<IThreadSafeChartContextPersistenceBehavior>(), Stub.Of<IChartSettingsPersistenceService>(),
            Stub.Of<IChartToolsPanelViewModelFactory>(("Create", (Func<object[], object>)(_ => Stub.Of<IChartToolsPanelViewModel>()))),
            Stub.Of<IChartSheetViewModelFactory>(("Create", (Func<object[], object>)(_ => Stub.Of<IChartSheetViewModel>()))),
            () => Stub.Of<Controls.Alerts.IAlertsPanelViewModel>(), Stub.Of<Controls.ActionBar.IConnectionStatusUIThreadProvider>(),
            Stub.Of<INavigationCommandFactory>(("Create", (Func<object[], object>)(_ => Stub.Of<INavigationCommand>()))),
            Stub.Of<Services.Navigation.INavigationService>(), Stub.Of<ITaskSchedulersProvider>(("UIThread", TaskScheduler.Default)),
            Stub.Of<IMainThreadDispatcher>(), new PrivateCancellationTokenFactory(),
            new ValidationAdapterFactory(Stub.Of<ICurrentCultureService>(("CurrentCultureChangedEvent", new Event<ICurrentCultureChangedListener>()))));

        // InitializeAsync is reached through the IInitializableViewModel interface, and this step
        // copies the SymbolContext's symbol name into the chart context.
        await ((Base.IInitializableViewModel)page).InitializeAsync(new FullScreenChartViewModelParameters());

        Assert.Equal("EURUSD", symbolName);
    }

    [Fact]
    public void An_oscillator_panel_shows_its_values_with_the_symbol_digits()
    {
        var container = new Core.Container.ExportContainer([typeof(IIndicatorPanelScalePrecisionValueSource).Assembly, typeof(IScalePrecisionCalculator).Assembly]);
        // The chart symbol's DigitsInfo is (3, 2), and the assert expects the first of these, 3,
        // as the panel's precision.
        var symbol = Stub.Of<IThreadSafeChartSymbol>(("DigitsInfo", new DigitsInfo(3, 2)));
        var chartContext = Stub.Of<IChartContext>(("SymbolWrapper", Stub.Of<IChartSymbolWrapper>(("UIThreadSymbol", symbol))));
        // The repository's Instances is a real dictionary whose key selector maps every indicator
        // to "atr". The test adds nothing to it, so the precision has to come from the symbol.
        var indicators = new Mobile.Domain.Repositories.Collections.Dictionary.RepositoryItemsDictionary<string, IUIThreadIndicatorInstance>(
            _ => "atr", Core.Tools.Threading.ThreadKind.UI);

        // The container hands out a factory Func that takes the indicator repository and the chart
        // context. Calling it builds the value source as the program does, and the using disposes
        // it.
        using var precision = container.Resolve<Func<IUIThreadIndicatorInstanceRepository, IChartContext, IIndicatorPanelScalePrecisionValueSource>>()(
            Stub.Of<IUIThreadIndicatorInstanceRepository>(("Instances", indicators)), chartContext);

        Assert.Equal(3, precision.Value);
    }

    [Fact]
    public void Targets_turned_off_in_the_options_sheet_leave_the_open_chart_at_once()
    {
        ThreadAssert.RegisterMainThread(Environment.CurrentManagedThreadId);
        ThreadAssert.RegisterUIThread(Environment.CurrentManagedThreadId);
        InfrastructureServices.MainThreadDispatcher = null;
        // The contexts' values are set at once (a value set through a Func<T> answers its Task<T>).
        var inline = (Func<object[], object>)(args =>
        {
            var work = (Delegate)args[0];
            var result = work.DynamicInvoke();
            return work is Action ? Task.CompletedTask : typeof(Task).GetMethod(nameof(Task.FromResult))!.MakeGenericMethod(work.Method.ReturnType).Invoke(null, [result]);
        });
        var options = new ChartOptionsJson { ShowTargets = true };
        // Handlers added through add_OptionsUpdated are chained into optionsUpdated, and
        // RaiseOptionsUpdated calls them all, so every subscriber hears about the option change.
        Action optionsUpdated = null;
        var chartJsonContext = Stub.Of<IChartJsonContext>(("ChartOptions", options), ("MainChartPanel", new ChartPanelJson { Mobile = new ChartPanelMobileJson() }),
            ("add_OptionsUpdated", (Func<object[], object>)(args => optionsUpdated += (Action)args[0])),
            ("RaiseOptionsUpdated", (Func<object[], object>)(_ => { optionsUpdated(); return null; })));
        // The live chart context starts from the same ChartOptionsJson instance (ShowTargets true)
        // and gets both inline dispatchers. Its main-thread and UI-thread values therefore update
        // before Execute returns.
        var chart = new ThreadSafeChartContext(null, SelectedToolsPanel.Main, null, default, default, options, new ChartPanelJson(),
            Stub.Of<IMainThreadDispatcher>(("ExecuteAsync", inline)), Stub.Of<IUIThreadDispatcher>(("ExecuteAsync", inline)));
        using var persistence = new ThreadSafeChartContextPersistenceBehavior(chart, chartJsonContext, Stub.Of<IChartSettingsPersistenceService>());
        using var targets = new ChartTargetsOptionViewModel(chartJsonContext, new MobileRelayCommandFactory(null));

        // One click turns ShowTargets from true to false. The three asserts then check the JSON
        // options and both thread-side values of the targets option without any waiting.
        targets.ClickCommand.Execute();

        Assert.False(options.ShowTargets);
        Assert.False(chart.ChartTargetsOptionContext.MainThreadValue);
        Assert.False(chart.ChartTargetsOptionContext.UiThreadValue);
    }

    /// <summary>
    /// The Charts tab's new workspace, named and given a symbol, whose first chart the server refuses: the error is shown.
    /// </summary>
    [Fact]
    public void A_workspace_that_the_server_refuses_shows_the_error()
    {
        ThreadAssert.RegisterMainThread(Environment.CurrentManagedThreadId);
        InfrastructureServices.MainThreadDispatcher = null;
        // The first argument of each message box is recorded, and the assert expects exactly one:
        // the localized error string.
        var shown = new List<string>();
        var dialogs = Stub.Of<IDialogService>(("ShowTextInputDialogAsync", Task.FromResult(DialogResult.Success("Forex"))),
            ("ShowMessageBoxAsync", (Func<object[], object>)(args => { shown.Add((string)args[0]); return Task.CompletedTask; })));
        // The workspace collection the factory creates enumerates nothing.
        var workspaces = Stub.Of<IViewModelCollection<IChartsWorkspaceViewModel>>(
            ("GetEnumerator", (Func<object[], object>)(_ => Enumerable.Empty<IChartsWorkspaceViewModel>().GetEnumerator())));
        // The name dialog answers "Forex" and the symbol search answers EURUSD, so creation
        // reaches the workspace creator, whose task is already faulted with an
        // InvalidOperationException.
        using var header = new ChartsTabHeaderViewModel(Stub.Of<IChartsWorkspaceRepository>(), Stub.Of<IWorkspaceSelectorService>(),
            Stub.Of<IViewModelCollectionFactory>(("Create", workspaces)), dialogs, new MobileRelayCommandFactory(null), _ => null,
            Stub.Of<IPickerNavigationCommandFactory>(),
            Stub.Of<IWorkspaceCreatorService>(("CreateWorkspaceAsync", Task.FromException<IChartsWorkspaceModel>(new InvalidOperationException("Failed to upload chart")))),
            Stub.Of<IFindSymbolService>(("FindSymbolAsync", Task.FromResult(Stub.Of<ILightSymbol>(("Name", "EURUSD"))))));

        // Every task handed in is already completed or faulted, which lets the assert run straight
        // after Execute without awaiting.
        header.CreateWorkspaceCommand.Execute();

        Assert.Equal([MobileStrings.Error], shown);
    }
}
