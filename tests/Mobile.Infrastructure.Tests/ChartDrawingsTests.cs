/*
 * Each test builds the drawing repositories, sheets and controllers through the container from the
 * program's assemblies, registering only the services its path needs. A repository is bound to a
 * ChartJson through a Func factory over the chart context. Drawings start as prototypes in the
 * repository and are written into the chart's Drawings only when CreateDrawingFromPrototype or a
 * tap on the panel turns them into real drawings. Removals and setting changes write the chart
 * again. The panel tests register the test thread as both main and UI thread and capture the tap
 * handler the controller subscribes, so calling tap acts as a touch.
 */
using Core.Container;
using Core.Tools.Threading.Asserts;
using Mobile.AlgoModel.Chart;
using Mobile.Domain.Chart.JsonObjects;
using Mobile.Domain.Context;
using Mobile.Domain.Drawings;
using Mobile.Domain.Drawings.HorizontalLine;
using Mobile.Domain.Drawings.PlacementMode;
using Mobile.Domain.Geometry;
using Mobile.Infrastructure.Chart.Drawings;
using Mobile.ViewModels.Base.MvcAbstractions;
using Mobile.ViewModels.Chart;
using Mobile.ViewModels.Chart.Context;
using Mobile.ViewModels.Chart.Drawings;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.FibonacciRetracement;
using Mobile.ViewModels.Chart.Geometry;
using Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;
using Mobile.ViewModels.Chart.FullScreenChart;
using Mobile.ViewModels.Chart.FullScreenChart.Sheet;
using Mobile.ViewModels.Services.Dialogs;
using Mobile.ViewModels.Tests;

namespace Mobile.Infrastructure.Tests;

/// <summary>
/// Drawings on a chart, made by the program's container: the drawings sheet's horizontal line is a prototype on the
/// chart's drawings (the sheet closes for it to be placed); once placed it is saved in the chart, and removing it takes
/// it out of the chart again; a saved drawing's settings change saves the chart again. On a panel, the drawings controller places the prototype with its placement strategy and a
/// tap saves it where it was placed. A Fibonacci retracement's levels lie between its pivot's ends and follow them. A
/// risk/reward drawing is placed by a tap with its entry at the panel's centre and its lines at the distance of a valid
/// size for its money value; a new size or money value of a saved one moves its stop, on the chart's copy too.
/// </summary>
public class ChartDrawingsTests
{
    [Fact]
    public async Task A_horizontal_line_from_the_drawings_sheet_is_saved_in_the_chart_once_placed_and_removed_from_it()
    {
        // Registers this thread as the main thread and clears the main dispatcher, so work meant
        // for the main thread runs on the calling thread.
        ThreadAssert.RegisterMainThread(Environment.CurrentManagedThreadId);
        Core.Tools.InfrastructureServices.MainThreadDispatcher = null;
        var container = new ExportContainer([typeof(MainThreadDrawingRepository).Assembly, typeof(IChartDrawingsSheetViewModel).Assembly, typeof(IMainThreadDrawingRepository).Assembly, typeof(Core.Tools.Guid.IGuidService).Assembly]);
        container.RegisterInstance(Stub.Of<IDialogService>());
        container.RegisterInstance(Stub.Of<Mobile.Domain.Connection.ICIdMainConnectionStatusProvider>());
        container.RegisterInstance(Stub.Of<Mobile.Domain.Persistence.IPersistenceService>());
        container.RegisterInstance(Stub.Of<Mobile.Domain.Symbols.ISymbolRepository>());
        var chart = new ChartJson();
        // The factory takes the chart context, and the repository reads CurrentChart from it, so
        // chart is the object whose Drawings the asserts watch.
        var repository = container.Resolve<Func<IChartJsonContext, IMainThreadDrawingRepository>>()(Stub.Of<IChartJsonContext>(("CurrentChart", chart)));
        // The sheet context starts on the drawings sheet, so the test can see it cleared when the
        // line is added.
        var sheets = new SheetContext();
        sheets.SetValue(ChartSheetKind.Drawings);
        using var sheet = container.Resolve<IChartDrawingsSheetViewModelFactory>().Create(
            Stub.Of<IThreadSafeChartContext>(("SelectedSheetContext", sheets)), repository, Stub.Of<IChartFramePeriodContext>(),
            new SymbolContext(TestSymbols.Create(bid: 1.1m, ask: 1.1002m)));

        // Adding the line puts a prototype in the repository and closes the sheet, but writes
        // nothing to the chart yet.
        await sheet.AddHorizontalLineCommand.ExecuteAsync();

        var prototype = Assert.IsAssignableFrom<IMainThreadDrawingPrototype>(Assert.Single(repository.Items));
        Assert.Equal(DrawingType.HorizontalLine, prototype.DrawingType);
        Assert.Null(sheets.MainThreadValue);
        Assert.Empty(chart.Drawings);

        // Turning the prototype into a drawing replaces it in Items and writes one chart entry
        // whose DrawingId is the drawing's InstanceId.
        repository.CreateDrawingFromPrototype(prototype.InstanceId);
        var drawing = Assert.Single(repository.Items);
        Assert.Equal(drawing.InstanceId, Assert.Single(chart.Drawings).Data.DrawingId);

        // Removing the drawing takes it out of both Items and the chart's Drawings.
        repository.Remove(drawing);
        Assert.Empty(repository.Items);
        Assert.Empty(chart.Drawings);
    }

    [Fact]
    public void A_saved_drawing_whose_settings_change_saves_the_chart_again()
    {
        ThreadAssert.RegisterMainThread(Environment.CurrentManagedThreadId);
        var container = new ExportContainer([typeof(MainThreadDrawingRepository).Assembly, typeof(IMainThreadDrawingRepository).Assembly, typeof(Core.Tools.Guid.IGuidService).Assembly]);
        container.RegisterInstance(Stub.Of<Mobile.Domain.Persistence.IPersistenceService>());
        container.RegisterInstance(Stub.Of<Mobile.Domain.Connection.ICIdMainConnectionStatusProvider>());
        container.RegisterInstance(Stub.Of<Mobile.Domain.Symbols.ISymbolRepository>());
        // Counts the SaveChart calls the repository makes on its chart context.
        var saves = 0;
        var repository = container.Resolve<Func<IChartJsonContext, IMainThreadDrawingRepository>>()(Stub.Of<IChartJsonContext>(
            ("CurrentChart", new ChartJson()), ("SaveChart", (Func<object[], object>)(_ => saves++))));
        repository.AddDrawing("EURUSD", new DrawingInfoGeneral(DrawingType.HorizontalLine));
        repository.CreateDrawingFromPrototype(Assert.Single(repository.Items).InstanceId);
        // Turning the prototype into a drawing saves the chart once.
        Assert.Equal(1, saves);

        // Locking the saved drawing is a settings change, and it saves the chart a second time.
        Assert.Single(repository.Items).IsLocked = true;

        Assert.Equal(2, saves);
    }

    [Fact]
    public void A_new_trend_line_takes_the_style_last_edited_on_one()
    {
        ThreadAssert.RegisterMainThread(Environment.CurrentManagedThreadId);
        var container = new ExportContainer([typeof(MainThreadDrawingRepository).Assembly, typeof(IMainThreadDrawingRepository).Assembly, typeof(Core.Tools.Guid.IGuidService).Assembly]);
        container.RegisterInstance(Stub.Of<Mobile.Domain.Persistence.IPersistenceService>());
        container.RegisterInstance(Stub.Of<Mobile.Domain.Connection.ICIdMainConnectionStatusProvider>());
        container.RegisterInstance(Stub.Of<Mobile.Domain.Symbols.ISymbolRepository>());
        // The saved styles: one memento, as the app's persistence keeps it.
        container.RegisterInstance(new DrawingParametersCollectionMemento<DrawingParametersMemento>());
        var repository = container.Resolve<Func<IChartJsonContext, IMainThreadDrawingRepository>>()(Stub.Of<IChartJsonContext>(("CurrentChart", new ChartJson())));
        repository.AddDrawing("EURUSD", new DrawingInfoGeneral(DrawingType.TrendLine));
        repository.CreateDrawingFromPrototype(Assert.Single(repository.Items).InstanceId);
        // The first trend line starts at full opacity.
        Assert.Equal(100, ((IMainThreadDrawingWithLines)Assert.Single(repository.Items)).OpacityPercent);

        ((IMainThreadDrawingWithLines)Assert.Single(repository.Items)).OpacityPercent = 40;
        repository.AddDrawing("EURUSD", new DrawingInfoGeneral(DrawingType.TrendLine));

        Assert.Equal(40, ((IMainThreadDrawingWithLines)Assert.IsAssignableFrom<IMainThreadDrawingPrototype>(repository.Items.Last())).OpacityPercent);
    }

    [Fact]
    public void A_tap_places_the_horizontal_line_prototype_and_saves_it_at_the_price_of_the_panel_centre()
    {
        ThreadAssert.RegisterMainThread(Environment.CurrentManagedThreadId);
        ThreadAssert.RegisterUIThread(Environment.CurrentManagedThreadId);
        Core.Tools.InfrastructureServices.MainThreadDispatcher = null;
        Core.Tools.InfrastructureServices.UIThreadDispatcher = null;
        var container = new ExportContainer([typeof(MainThreadDrawingRepository).Assembly, typeof(IChartDrawingsSheetViewModel).Assembly, typeof(IMainThreadDrawingRepository).Assembly, typeof(Core.Tools.Guid.IGuidService).Assembly]);
        container.RegisterInstance(Stub.Of<Mobile.Domain.Persistence.IPersistenceService>());
        container.RegisterInstance(Stub.Of<Mobile.Domain.Symbols.ISymbolRepository>());
        container.RegisterInstance(Stub.Of<Mobile.Domain.Connection.ICIdMainConnectionStatusProvider>());
        container.RegisterInstance(Stub.Of<IDrawingPlacementModeDetectionService>(("GetPlacementMode", (Func<object[], object>)(_ => DrawingPlacementMode.Begin))));
        Action<PixelCoordinates> tap = null;
        // Captures the handler the controller subscribes to the single-tap recognizer, so calling
        // tap later acts as the user's tap.
        container.RegisterInstance(Stub.Of<ISingleTapGestureRecognizerFactory>(("Create", (Func<object[], object>)(_ =>
            Stub.Of<ISingleTapGestureRecognizer>(("add_SingleTap", (Func<object[], object>)(args => tap = (Action<PixelCoordinates>)args[0])))))));
        container.RegisterInstance(Stub.Of<ISinglePointerScrollGestureRecognizerFactory>(("Create", (Func<object[], object>)(_ => Stub.Of<ISinglePointerScrollGestureRecognizer>()))));
        var chart = new ChartJson();
        var repository = container.Resolve<Func<IChartJsonContext, IMainThreadDrawingRepository>>()(Stub.Of<IChartJsonContext>(("CurrentChart", chart)));
        // The UI-thread repository is built over the main one, with a filter whose symbol, EURUSD,
        // matches the drawing added below.
        var uiRepository = container.Resolve<Func<IDrawingForUIThreadFilter, IMainThreadDrawingRepository, IUIThreadDrawingRepository>>()(
            new DrawingForUIThreadFilter(() => "EURUSD"), repository);
        // The chart context gives the controller both repositories and the events it subscribes
        // to, which the test never raises.
        var chartContext = Stub.Of<IChartContext>(("MainThreadDrawingRepository", repository), ("UIThreadDrawingRepository", uiRepository),
            ("UIThreadDrawingSynchronizationService", Stub.Of<IUIThreadDrawingSynchronizationService>()), ("SymbolWrapper", Stub.Of<Mobile.ViewModels.Chart.Symbol.IChartSymbolWrapper>()),
            ("DateTimeTransformationChangedEvent", Stub.Of<Mobile.Domain.Application.Events.IEvent<Mobile.ViewModels.Chart.Controllers.IDateTimeTransformationChangedListener>>()));
        // 5400 at the top, one price unit a pixel: the centre of a panel 200 pixels high is at 5300.
        var panelContext = Stub.Of<IPanelContext>(("ChartContext", chartContext), ("YTransformation", new YTransformation(5400, 1)),
            ("PriceTransformationChangedEvent", Stub.Of<Mobile.Domain.Application.Events.IEvent<IPriceTransformationChangedListener>>()));
        // The controller subscribes the tap handler when it is created, so tap is set once this
        // call returns. The panel view is 800 by 200 pixels.
        using var controller = container.Resolve<IDrawingsControllerFactory>().Create(Stub.Of<IDrawingsView>(),
            Stub.Of<IViewWithSize>(("Width", 800), ("Height", 200)), panelContext, AllDrawingsMatchFilter.Instance);

        // The horizontal line is added as a prototype; it is not yet in the chart.
        repository.AddDrawing("EURUSD", new DrawingInfoGeneral(DrawingType.HorizontalLine), true);
        Assert.IsAssignableFrom<IMainThreadDrawingPrototype>(Assert.Single(repository.Items));
        Assert.Empty(chart.Drawings);

        // Tapping the panel's centre, (400, 100) on 800 by 200, places the prototype. It becomes a
        // horizontal line at the price of that point and is written to the chart.
        tap(new PixelCoordinates(400, 100));

        var line = Assert.IsAssignableFrom<IHorizontalLine>(Assert.Single(repository.Items));
        Assert.IsNotAssignableFrom<IMainThreadDrawingPrototype>(line);
        Assert.Equal(5300, line.Price);
        Assert.Equal(line.InstanceId, Assert.Single(chart.Drawings).Data.DrawingId);
    }

    [Fact]
    public void A_Fibonacci_retracement_shows_its_levels_between_its_pivot_ends_and_they_follow_its_end_when_it_moves()
    {
        var container = new ExportContainer([typeof(IChartDrawingsSheetViewModel).Assembly, typeof(IMainThreadDrawingRepository).Assembly]);
        // The interaction strategy is driven directly, with no controller or repository.
        var strategy = (IRenderingModelInteractionStrategy)container.Resolve<IFibonacciRetracementInteractionStrategy>();
        // 5400 at the top, one price unit a pixel.
        var transformations = Stub.Of<IUIThreadTransformationsProvider>(
            ("GetPixelCoordinates", (Func<object[], object>)(args => new PixelCoordinates(100, 5400 - ((IPoint)args[0]).Price!.Value))),
            ("GetPoint", (Func<object[], object>)(args => new Point(5400 - ((PixelCoordinates)args[0]).Y, DateTime.UnixEpoch))));
        // The pivot starts at 5300 and ends at 5400, with levels at 0, 0.5 and 1 of its span.
        var drawing = new UIThreadFibonacciRetracement("f1", null, new Point(5300, DateTime.UnixEpoch), new Point(5400, DateTime.UnixEpoch), false)
        {
            Levels = [new UIThreadDrawingLevel(0, 0, 1, default), new UIThreadDrawingLevel(0.5, 0, 1, default), new UIThreadDrawingLevel(1, 0, 1, default)]
        };
        var screen = Bounds.CreateByCoordinateAndSize(0, 0, 800, 200);

        // The model is created and then updated before its levels are read.
        var model = (IFibonacciRetracementRenderingModel)strategy.CreateRenderingModel(drawing, screen, transformations,
            Stub.Of<Mobile.ViewModels.Chart.Symbol.IChartSymbolWrapper>());
        strategy.UpdateRenderingModel(model, drawing, transformations, screen);

        // With y = 5400 - price, the end at 5400 maps to y 0 and the start at 5300 maps to y 100.
        // Level r therefore lies at y = 0 + r * 100, giving 0, 50 and 100.
        Assert.Equal([0d, 50, 100], model.Levels.Select(l => l.LineShape.StartPixelCoordinates.Y));
        // The 0.5 level's label is a percentage with two decimals and a leading space.
        Assert.Equal(" 50.00%", model.Levels[1].TextShape.Text);
        Assert.All(model.Levels, l => Assert.True(l.IsVisible));

        // Dragging the pivot's end marker to y 20 moves the model's end, and UpdateDrawingPoints
        // writes that end back into the drawing.
        strategy.MoveShape(model, model.PivotLineModel.EndMarkerShape, new PixelCoordinates(100, 20), transformations, screen);
        strategy.UpdateDrawingPoints(model, drawing, transformations);

        // The end is now at y 20 and the start is still at 100, so level 0.5 lies at 20 + 0.5 * 80
        // = 60. The end's price becomes 5400 - 20 = 5380.
        Assert.Equal([20d, 60, 100], model.Levels.Select(l => l.LineShape.StartPixelCoordinates.Y));
        Assert.Equal(5380, drawing.EndPoint.Price);
    }

    [Fact]
    public void A_tap_places_the_risk_reward_prototype_with_its_entry_at_the_panel_centre_and_its_lines_at_the_distance_of_its_money_value()
    {
        ThreadAssert.RegisterMainThread(Environment.CurrentManagedThreadId);
        ThreadAssert.RegisterUIThread(Environment.CurrentManagedThreadId);
        Core.Tools.InfrastructureServices.MainThreadDispatcher = null;
        Core.Tools.InfrastructureServices.UIThreadDispatcher = null;
        var container = new ExportContainer([typeof(MainThreadDrawingRepository).Assembly, typeof(IChartDrawingsSheetViewModel).Assembly, typeof(IMainThreadDrawingRepository).Assembly, typeof(Core.Tools.Guid.IGuidService).Assembly]);
        container.RegisterInstance(Stub.Of<Mobile.Domain.Persistence.IPersistenceService>());
        // The saved drawing's symbol is looked up to restore its lines: the lookup does not end here.
        container.RegisterInstance(Stub.Of<Mobile.Domain.Symbols.ISymbolRepository>(("GetSymbolModelByName", (Func<object[], object>)(_ =>
            Stub.Of<Mobile.Domain.Promises.IPromise<Mobile.Domain.Symbols.Promises.GetSymbolModelPromiseResult>>()))));
        container.RegisterInstance(Stub.Of<Mobile.Domain.Connection.ICIdMainConnectionStatusProvider>());
        container.RegisterInstance(Stub.Of<IDrawingPlacementModeDetectionService>(("GetPlacementMode", (Func<object[], object>)(_ => DrawingPlacementMode.Begin))));
        // No account yet: the calculation keeps its defaults (no size constraints, a rate of 1).
        container.RegisterInstance(Stub.Of<Mobile.Domain.Assets.DepositAsset.IDepositAssetProvider>());
        container.RegisterInstance(Stub.Of<Mobile.Domain.Account.IAccountCalculatedInfoProvider>());
        container.RegisterInstance(Stub.Of<Mobile.Domain.Account.ITradingAccountInfoRepository>());
        // ExecuteAsync on the main dispatcher returns a completed task and does not run the work
        // it is given.
        container.RegisterInstance(Stub.Of<Core.Tools.Threading.Dispatcher.IMainThreadDispatcher>(("ExecuteAsync", (Func<object[], object>)(_ => Task.CompletedTask))));
        container.RegisterInstance(Stub.Of<Mobile.Domain.Exchangers.IDepositDeferExchangerWrapperFactory>());
        container.RegisterInstance(Stub.Of<Mobile.ViewModels.Apps.TradeApp.Orders.Sizes.ISymbolDefaultSizeService>());
        container.RegisterInstance(Stub.Of<Mobile.ViewModels.Apps.TradeApp.Orders.Sizes.IUISizeKindProvider>());
        // Captures the controller's single-tap handler, as in the horizontal line test.
        Action<PixelCoordinates> tap = null;
        container.RegisterInstance(Stub.Of<ISingleTapGestureRecognizerFactory>(("Create", (Func<object[], object>)(_ =>
            Stub.Of<ISingleTapGestureRecognizer>(("add_SingleTap", (Func<object[], object>)(args => tap = (Action<PixelCoordinates>)args[0])))))));
        container.RegisterInstance(Stub.Of<ISinglePointerScrollGestureRecognizerFactory>(("Create", (Func<object[], object>)(_ => Stub.Of<ISinglePointerScrollGestureRecognizer>()))));
        var chart = new ChartJson();
        // The UI-thread repository below uses a filter for US500, the symbol the drawing is added
        // with.
        var repository = container.Resolve<Func<IChartJsonContext, IMainThreadDrawingRepository>>()(Stub.Of<IChartJsonContext>(("CurrentChart", chart)));
        var uiRepository = container.Resolve<Func<IDrawingForUIThreadFilter, IMainThreadDrawingRepository, IUIThreadDrawingRepository>>()(
            new DrawingForUIThreadFilter(() => "US500"), repository);
        // An index whose pip is one point.
        var symbolWrapper = Stub.Of<Mobile.ViewModels.Chart.Symbol.IChartSymbolWrapper>(("UIThreadSymbol",
            Stub.Of<Mobile.ViewModels.Chart.Symbol.IThreadSafeChartSymbol>(("DigitsInfo", new Mobile.Domain.Symbols.DigitsInfo(1, 0)))));
        var chartContext = Stub.Of<IChartContext>(("MainThreadDrawingRepository", repository), ("UIThreadDrawingRepository", uiRepository),
            ("UIThreadDrawingSynchronizationService", Stub.Of<IUIThreadDrawingSynchronizationService>()), ("SymbolWrapper", symbolWrapper),
            ("DateTimeTransformationCalculator", Stub.Of<IDateTimeTransformationCalculator>()),
            ("DateTimeTransformationChangedEvent", Stub.Of<Mobile.Domain.Application.Events.IEvent<Mobile.ViewModels.Chart.Controllers.IDateTimeTransformationChangedListener>>()));
        // 5400 at the top, one price unit a pixel: the centre of a panel 200 pixels high is at 5300.
        var panelContext = Stub.Of<IPanelContext>(("ChartContext", chartContext), ("YTransformation", new YTransformation(5400, 1)),
            ("PriceTransformationChangedEvent", Stub.Of<Mobile.Domain.Application.Events.IEvent<IPriceTransformationChangedListener>>()));
        using var controller = container.Resolve<IDrawingsControllerFactory>().Create(Stub.Of<IDrawingsView>(),
            Stub.Of<IViewWithSize>(("Width", 800), ("Height", 200)), panelContext, AllDrawingsMatchFilter.Instance);

        // A buy risk/reward drawing is added as a prototype, which the tap then places.
        repository.AddDrawing("US500", new DrawingInfoRiskReward(Mobile.Domain.Traders.TradeSide.Buy, 0.01m), true);
        // The tap at the centre places the prototype and writes it to the chart. Its entry, the
        // middle-left point, takes the centre's price.
        tap(new PixelCoordinates(400, 100));

        // Risking 1000 (its money value) over the 25 points between the entry and the stop of a new drawing (an eighth
        // of the panel) is a size of 40: the target is as far above the entry.
        var drawing = Assert.IsAssignableFrom<Mobile.Domain.Drawings.RiskReward.IMainThreadRiskRewardDrawing>(Assert.Single(repository.Items));
        Assert.IsNotAssignableFrom<IMainThreadDrawingPrototype>(drawing);
        Assert.Equal(5300, drawing.MiddleLeftPoint.Price);
        Assert.Equal((40m, 25m, 25m), (drawing.Size, drawing.RiskDistance!.Value, drawing.RewardDistance!.Value));
        Assert.Equal(drawing.InstanceId, Assert.Single(chart.Drawings).Data.DrawingId);
    }

    [Fact]
    public void A_new_size_or_money_value_of_a_saved_risk_reward_drawing_moves_its_stop_on_the_chart()
    {
        ThreadAssert.RegisterMainThread(Environment.CurrentManagedThreadId);
        ThreadAssert.RegisterUIThread(Environment.CurrentManagedThreadId);
        Core.Tools.InfrastructureServices.MainThreadDispatcher = null;
        Core.Tools.InfrastructureServices.UIThreadDispatcher = null;
        var container = new ExportContainer([typeof(MainThreadDrawingRepository).Assembly, typeof(IDrawingsController).Assembly, typeof(IMainThreadDrawingRepository).Assembly, typeof(Core.Tools.Guid.IGuidService).Assembly]);
        container.RegisterInstance(Stub.Of<Mobile.Domain.Persistence.IPersistenceService>());
        // An index whose pip is one point, quoted in the deposit's currency.
        var symbol = Stub.Of<Mobile.Domain.Symbols.ISymbol>(("Name", "US500"), ("DigitsInfo", new Mobile.Domain.Symbols.DigitsInfo(1, 0)));
        // The symbol lookup resolves at once with the symbol, so the saved drawing's symbol is
        // ready without waiting.
        container.RegisterInstance(Stub.Of<Mobile.Domain.Symbols.ISymbolRepository>(("GetSymbolModelByName", (Func<object[], object>)(_ =>
            Mobile.Domain.Promises.Promise.WithResult(new Mobile.Domain.Symbols.Promises.GetSymbolModelPromiseResult(symbol))))));
        // The deposit exchanger can always exchange at a rate of 1, so money values and point
        // distances convert one to one.
        container.RegisterInstance(Stub.Of<Mobile.Domain.Exchangers.IDepositDeferExchangerWrapperFactory>(("CreateExchangerForFromAsset", (Func<object[], object>)(_ =>
            Stub.Of<Mobile.Domain.Symbols.Exchangers.Defer.IDeferExchanger>(("CanExchange", true), ("ExchangeRate", (decimal?)1m),
                ("ChangedEvent", Stub.Of<Mobile.Domain.Application.Events.IEvent<Mobile.Domain.Symbols.Exchangers.Defer.IDeferExchangerChangedListener>>()))))));
        container.RegisterInstance(Stub.Of<Mobile.Domain.Account.IAccountCalculatedInfoProvider>());
        container.RegisterInstance(Stub.Of<Mobile.Domain.Account.ITradingAccountInfoRepository>());
        container.RegisterInstance(Stub.Of<Mobile.Domain.Connection.ICIdMainConnectionStatusProvider>());
        // A buy saved with its entry at 5300, risking 1000 with a size of 40 (25 points), its target 25 points above.
        var chart = new ChartJson { Drawings = [new RiskRewardDrawingJson { TypeName = DrawingType.RiskReward,
            Data = new DrawingDataJson { DrawingId = "rr", SymbolName = "US500" },
            Parameters = new RiskRewardDrawingParametersJson { TradeSide = Mobile.Domain.Traders.TradeSide.Buy, Size = 40 },
            Points = new Drawing2PointsJson { PointA = new DrawingPointJson { Price = 5300 }, PointB = new DrawingPointJson { Price = 5300 } },
            Distances = new RiskRewardDistancesJson { Risk = 25, Reward = 25 } }] };
        var repository = container.Resolve<Func<IChartJsonContext, IMainThreadDrawingRepository>>()(Stub.Of<IChartJsonContext>(("CurrentChart", chart)));
        // This is the UI-thread copy of the saved drawing, filtered to US500; the changes made on
        // the main-thread drawing below must reach it.
        var uiDrawing = Assert.IsAssignableFrom<IUIThreadRiskReward>(Assert.Single(container.Resolve<Func<IDrawingForUIThreadFilter, IMainThreadDrawingRepository, IUIThreadDrawingRepository>>()(
            new DrawingForUIThreadFilter(() => "US500"), repository).Items));
        var drawing = Assert.IsAssignableFrom<Mobile.Domain.Drawings.RiskReward.IMainThreadRiskRewardDrawing>(Assert.Single(repository.Items));
        // The stop, CPoint, is at 5300 - 25 = 5275, and the target, APoint, is at 5300 + 25 =
        // 5325.
        Assert.Equal((5275d, 5325d), (uiDrawing.CPoint.Price, uiDrawing.APoint.Price));

        // The money risked kept, twice the size brings the stop half as far; the target keeps its distance.
        drawing.Size = 80;
        // The money risked stays at 40 * 25 = 1000. At size 80 that is 1000 / 80 = 12.5 points, so
        // the stop moves to 5300 - 12.5 = 5287.5.
        Assert.Equal((5287.5d, 5325d, 80m), (uiDrawing.CPoint.Price, uiDrawing.APoint.Price, uiDrawing.Size));

        // Setting ProfitValue to 2000 at size 80 gives 2000 / 80 = 25 points, which puts the stop
        // back at 5275.
        drawing.ProfitValue = 2000;
        Assert.Equal((5275d, 2000m), (uiDrawing.CPoint.Price, uiDrawing.ProfitValue));
    }
}
