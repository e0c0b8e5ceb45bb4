/*
 * Builds the details sheet for a Fibonacci retracement with a navigation stub that captures the
 * parameter its Levels row would open. The test then opens the levels page with that parameter and
 * edits two levels. After the edits it checks the levels a fresh UI-thread copy of the drawing
 * receives through the retracement message strategy, and the levels saved in the chart JSON. Both
 * thread checks point at the test thread and the main-thread dispatcher is a stub, so all the work
 * shown runs in line.
 */
using Core.Container;
using Core.Tools.Threading.Asserts;
using Core.Tools.Threading.Dispatcher;
using Mobile.AlgoModel.Chart;
using Mobile.Domain.Chart.JsonObjects;
using Mobile.Domain.Context;
using Mobile.Domain.Drawings;
using Mobile.Domain.Drawings.FibonacciRetracement;
using Mobile.Infrastructure.Chart.Drawings;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Chart.Drawings.DrawingSettings;
using Mobile.ViewModels.Chart.Drawings.DrawingSettings.ChartSheet.Parameters;
using Mobile.ViewModels.Chart.Drawings.DrawingSettings.Levels;
using Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;
using Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.MessageStrategies;
using Mobile.ViewModels.Chart.FullScreenChart;
using Mobile.ViewModels.Chart.FullScreenChart.Sheet;
using Mobile.ViewModels.Chart.FullScreenChart.Sheet.DrawingDetails;
using Mobile.ViewModels.Commands.Navigation;
using Mobile.ViewModels.Services.Dialogs;
using Mobile.ViewModels.Tests;

namespace Mobile.Infrastructure.Tests;

/// <summary>
/// A Fibonacci retracement's settings sheet has a Levels row, which opens its levels page with the drawing; a level
/// switched off there leaves the chart's copy of the drawing and the saved chart, and a value below zero is taken as 0.
/// </summary>
public class DrawingLevelsTests
{
    [Fact]
    public async Task A_level_switched_off_on_the_levels_page_of_the_settings_sheet_leaves_the_chart()
    {
        // Both the main-thread and UI-thread checks are given the test's thread, so code that
        // asserts its thread passes here.
        ThreadAssert.RegisterMainThread(Environment.CurrentManagedThreadId);
        ThreadAssert.RegisterUIThread(Environment.CurrentManagedThreadId);
        // Posted work (a validation) never runs here.
        Core.Tools.InfrastructureServices.MainThreadDispatcher = Stub.Of<IMainThreadDispatcher>();
        Core.Tools.InfrastructureServices.UIThreadDispatcher = null;
        var container = new ExportContainer([typeof(MainThreadDrawingRepository).Assembly, typeof(IChartDrawingsSheetViewModel).Assembly, typeof(IMainThreadDrawingRepository).Assembly, typeof(Core.Tools.Guid.IGuidService).Assembly]);
        container.RegisterInstance(Stub.Of<IDialogService>());
        container.RegisterInstance(Core.Tools.InfrastructureServices.MainThreadDispatcher);
        container.RegisterInstance(Stub.Of<Mobile.Domain.Connection.ICIdMainConnectionStatusProvider>());
        container.RegisterInstance(Stub.Of<Mobile.Domain.Persistence.IPersistenceService>());
        container.RegisterInstance(Stub.Of<Mobile.Domain.Symbols.ISymbolRepository>());
        DrawingLevelsListParameter opened = null;
        // Keeps the second argument given to Create, which is the levels-list parameter, and
        // returns a command that does nothing.
        var navigation = Stub.Of<INavigationCommandFactory>(("Create", (Func<object[], object>)(args =>
        {
            opened = (DrawingLevelsListParameter)args[1];
            return Stub.Of<INavigationCommand>();
        })));
        // The settings rows' factory with the navigation that its levels row takes (the other rows' services the container's,
        // where it has them).
        var factory = typeof(DrawingParameterViewModelFactory).GetConstructors().Single();
        // Each constructor parameter gets the navigation stub when its type is
        // INavigationCommandFactory. Otherwise it gets the container's instance, or null when the
        // container has none.
        container.RegisterInstance<IDrawingParameterViewModelFactory>((DrawingParameterViewModelFactory)factory.Invoke(
            factory.GetParameters().Select(p => p.ParameterType == typeof(INavigationCommandFactory) ? navigation : TryResolve(p.ParameterType)).ToArray()));
        object TryResolve(Type type)
        {
            // An InvalidOperationException from Resolve is turned into null for that parameter.
            try { return container.Resolve(type); }
            catch (InvalidOperationException) { return null; }
        }
        var chart = new ChartJson();
        var chartJsonContext = Stub.Of<IChartJsonContext>(("CurrentChart", chart));
        var repository = container.Resolve<Func<IChartJsonContext, IMainThreadDrawingRepository>>()(chartJsonContext);
        // After the drawing is added and created from its prototype, the repository holds exactly
        // one item, the retracement.
        repository.AddDrawing("EURUSD", new DrawingInfoGeneral(DrawingType.FibonacciRetracement), true);
        repository.CreateDrawingFromPrototype(Assert.Single(repository.Items).InstanceId);
        var retracement = Assert.IsAssignableFrom<IMainThreadFibonacciRetracement>(Assert.Single(repository.Items));
        // The sheet finds its drawing through the selected-id context, whose main-thread value is
        // the retracement's id.
        var selected = Stub.Of<IThreadSafeContext<string>>(("MainThreadValue", retracement.InstanceId));
        using var sheet = container.Resolve<IDrawingDetailsSheetViewModelFactory>().Create(
            Stub.Of<IThreadSafeChartContext>(("SelectedDrawingIdContext", selected)), repository, Stub.Of<IChartFramePeriodContext>(), chartJsonContext);
        // By the time Initialize returns, the Levels row has called the navigation stub, so opened
        // is set.
        sheet.Initialize();

        // Exactly one Levels row is found among the rows nested in all of the sheet's parameter
        // groups.
        Assert.Single(sheet.Parameters.Cast<IDrawingParametersSheetParameterViewModelBase>().SelectMany(p => p.ContainedParameters).OfType<IDrawingLevelsParameterViewModel>());
        Assert.Same(retracement, opened.Drawing);
        using var page = container.Resolve<IDrawingLevelsListViewModel>();
        // The page is initialised with the captured parameter, just as navigating to it would do.
        await ((IInitializableViewModel)page).InitializeAsync(opened);
        var levels = page.Levels.Cast<IExtendedDrawingLevelViewModel>().ToArray();
        var strategy = container.Resolve<IFibonacciRetracementMessageStrategy>();
        // Before any edit, 0.382 is among the levels the chart copy gets.
        Assert.Contains(0.382, ChartLevels());

        // Switching 0.382 off removes it from the levels the chart copy receives.
        levels.Single(l => l.Percentage == 0.382).IsDisplayed = false;
        // A negative value on the first level is taken as 0.
        levels[0].Percentage = -0.05;

        Assert.Equal([0d, 0.5, 0.618, 1], ChartLevels());
        var saved = Assert.IsType<FibonacciRetracementDrawingJson>(Assert.Single(chart.Drawings));
        // The saved JSON keeps the switched-off level with Active false, whereas the chart copy
        // drops it.
        Assert.False(saved.Levels!.Single(l => l.Value == 0.382m).Active);
        Assert.Equal(0m, saved.Levels[0].Value);

        double[] ChartLevels()
        {
            // Each call builds a new UI-thread copy from a create message and then applies a
            // settings message, so the result always shows the retracement's current levels.
            var copy = (UIThreadFibonacciRetracement)strategy.Create(strategy.NewCreateDrawingMessage(retracement));
            strategy.UpdateSettings(copy, strategy.NewUpdateUIThreadDrawingSettingsMessage(retracement));
            return copy.Levels.Select(l => l.Percentage).ToArray();
        }
    }
}
