/*
 * Builds one main-thread drawing repository and two UI-thread repositories filtered to the same
 * symbol: one for the full-screen chart and one for the card. A drawings controller is attached to
 * the full-screen repository only. Gesture-recognizer stubs hand the controller's tap and scroll
 * handlers to the test, which places a horizontal line with two taps and then drags it. The test
 * checks the line's price in the main repository and in both UI repositories.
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
using Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;
using Mobile.ViewModels.Chart.FullScreenChart;
using Mobile.ViewModels.Chart.Geometry;
using Mobile.ViewModels.Tests;

namespace Mobile.Infrastructure.Tests;

/// <summary>
/// A drawing dragged on the full-screen chart moves on the other charts of the same chart (the Charts tab's card) too,
/// while the chart that moved it keeps where the finger put it.
/// </summary>
public class DrawingMovedOnAChartTests
{
    [Fact]
    public void A_line_dragged_on_the_full_screen_chart_moves_on_the_card_of_the_same_chart()
    {
        ThreadAssert.RegisterMainThread(Environment.CurrentManagedThreadId);
        ThreadAssert.RegisterUIThread(Environment.CurrentManagedThreadId);
        Core.Tools.InfrastructureServices.MainThreadDispatcher = null;
        Core.Tools.InfrastructureServices.UIThreadDispatcher = null;
        var container = new ExportContainer([typeof(MainThreadDrawingRepository).Assembly, typeof(IDrawingsController).Assembly, typeof(IMainThreadDrawingRepository).Assembly, typeof(Core.Tools.Guid.IGuidService).Assembly]);
        container.RegisterInstance(Stub.Of<Mobile.Domain.Persistence.IPersistenceService>());
        container.RegisterInstance(Stub.Of<Mobile.Domain.Symbols.ISymbolRepository>());
        container.RegisterInstance(Stub.Of<Mobile.Domain.Connection.ICIdMainConnectionStatusProvider>());
        // Every placement-mode query answers Begin.
        container.RegisterInstance(Stub.Of<IDrawingPlacementModeDetectionService>(("GetPlacementMode", (Func<object[], object>)(_ => DrawingPlacementMode.Begin))));
        Action<PixelCoordinates> tap = null;
        Action<PixelCoordinates, PixelDelta> drag = null;
        // Stores the handler the controller subscribes to SingleTap in tap, so the test can fire
        // taps itself.
        container.RegisterInstance(Stub.Of<ISingleTapGestureRecognizerFactory>(("Create", (Func<object[], object>)(_ =>
            Stub.Of<ISingleTapGestureRecognizer>(("add_SingleTap", (Func<object[], object>)(args => tap = (Action<PixelCoordinates>)args[0])))))));
        // Stores the controller's Scroll handler in drag in the same way, taking a start point and
        // a pixel delta.
        container.RegisterInstance(Stub.Of<ISinglePointerScrollGestureRecognizerFactory>(("Create", (Func<object[], object>)(_ =>
            Stub.Of<ISinglePointerScrollGestureRecognizer>(("add_Scroll", (Func<object[], object>)(args => drag = (Action<PixelCoordinates, PixelDelta>)args[0])))))));
        var repository = container.Resolve<Func<IChartJsonContext, IMainThreadDrawingRepository>>()(Stub.Of<IChartJsonContext>(("CurrentChart", new ChartJson())));
        var uiRepositories = container.Resolve<Func<IDrawingForUIThreadFilter, IMainThreadDrawingRepository, IUIThreadDrawingRepository>>();
        // Both repositories use the same filter and the same main repository, so each of them
        // shows every EURUSD drawing.
        var fullScreen = uiRepositories(new DrawingForUIThreadFilter(() => "EURUSD"), repository);
        var card = uiRepositories(new DrawingForUIThreadFilter(() => "EURUSD"), repository);
        // The controller's chart context names only the full-screen UI repository; the card is
        // never given to the controller.
        var chartContext = Stub.Of<IChartContext>(("MainThreadDrawingRepository", repository), ("UIThreadDrawingRepository", fullScreen),
            ("UIThreadDrawingSynchronizationService", Stub.Of<IUIThreadDrawingSynchronizationService>()), ("SymbolWrapper", Stub.Of<Mobile.ViewModels.Chart.Symbol.IChartSymbolWrapper>()),
            ("ThreadSafeChartContext", Stub.Of<IThreadSafeChartContext>(("SelectedDrawingIdContext", Stub.Of<IThreadSafeContext<string>>()),
                ("SelectedToolsPanelContext", Stub.Of<IThreadSafeContext<SelectedToolsPanel>>()))),
            ("DateTimeTransformationChangedEvent", Stub.Of<Mobile.Domain.Application.Events.IEvent<Mobile.ViewModels.Chart.Controllers.IDateTimeTransformationChangedListener>>()));
        // 5400 at the top, one price unit a pixel: the centre of a panel 200 pixels high is at 5300.
        var panelContext = Stub.Of<IPanelContext>(("ChartContext", chartContext), ("YTransformation", new YTransformation(5400, 1)),
            ("PriceTransformationChangedEvent", Stub.Of<Mobile.Domain.Application.Events.IEvent<IPriceTransformationChangedListener>>()));
        // The panel is 800 by 200 pixels, and AllDrawingsMatchFilter lets the controller handle
        // every drawing.
        using var controller = container.Resolve<IDrawingsControllerFactory>().Create(Stub.Of<IDrawingsView>(),
            Stub.Of<IViewWithSize>(("Width", 800), ("Height", 200)), panelContext, AllDrawingsMatchFilter.Instance);
        // A horizontal line is added to the repository, and the two taps at the panel's centre
        // place it at 5300 under the transformation above.
        repository.AddDrawing("EURUSD", new DrawingInfoGeneral(DrawingType.HorizontalLine), true);
        tap(new PixelCoordinates(400, 100));
        tap(new PixelCoordinates(400, 100));

        // Dragging up 20 pixels from the line moves it from 5300 to 5320, at one price unit per
        // pixel.
        drag(new PixelCoordinates(400, 100), new PixelDelta(0, -20));

        // The main repository gets the new price.
        Assert.Equal(5320, Assert.IsAssignableFrom<IHorizontalLine>(Assert.Single(repository.Items)).Price);
        // The card gets the new price too, even though no gesture reached it.
        Assert.Equal(5320, Assert.IsAssignableFrom<IUIThreadHorizontalLine>(Assert.Single(card.Items)).Price);
        var moved = Assert.IsAssignableFrom<IUIThreadHorizontalLine>(Assert.Single(fullScreen.Items));
        Assert.Equal(5320, moved.Price);
        // The full-screen copy shows 5320 while counting no points sent to the main thread.
        Assert.Equal(0, moved.PointsSentToMainThread);
    }
}
