using Core.Tools;
using Core.Tools.Cancellation;
using Core.Tools.Threading.Asserts;
using Core.Tools.Threading.Dispatcher;
using Mobile.Domain.Application.Events;
using Mobile.Domain.Drawings;
using Mobile.Domain.Localization;
using Mobile.Domain.Trade.Calculations;
using Mobile.ViewModels.Chart.Drawings.DrawingSettings;
using Mobile.ViewModels.Chart.Symbol;
using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.Tests;

/// <summary>
/// A drawing's price field (the details and coordinates sheets' rows) moves the drawing to a valid price it is given,
/// and shows the error of an out-of-range one without moving the drawing, though the validation of a change is posted
/// to run later; the drawing's own price typed after a refused one shows again. A channel's distance in pips follows a
/// drag of the channel without writing its truncated pips back.
/// </summary>
public class DrawingPriceParameterTests
{
    [Fact]
    public void A_price_out_of_range_shows_its_error_and_does_not_move_the_drawing()
    {
        ThreadAssert.RegisterMainThread(Environment.CurrentManagedThreadId);
        ThreadAssert.RegisterUIThread(Environment.CurrentManagedThreadId);
        // Posted work (the validation of a change) never runs here; the drawing's writes run at once.
        InfrastructureServices.MainThreadDispatcher = Stub.Of<IMainThreadDispatcher>();
        var inline = Stub.Of<IMainThreadDispatcher>(("ExecuteAsync", (Func<object[], object>)(args => { ((Action)args[0])(); return Task.CompletedTask; })));
        var written = new List<double>();
        var price = new PriceParameterViewModel("Price", Stub.Of<IMainThreadDrawing>(), () => 5262.9, written.Add,
            new PriceParameterViewModelValidator(), Stub.Of<IFullScreenChartSymbolProvider>(), new PrivateCancellationTokenFactory(), inline,
            new ValidationAdapterFactory(Stub.Of<ICurrentCultureService>(("CurrentCultureChangedEvent", new Event<ICurrentCultureChangedListener>()))));

        price.Value = 5300;
        price.Value = 123456789;

        Assert.Equal([5300d], written);
        Assert.True(price.HasErrors);
        Assert.NotNull(price.Errors[nameof(PriceParameterViewModel.Value)]);
    }

    [Fact]
    public void The_drawings_own_price_typed_after_a_refused_one_shows_again()
    {
        ThreadAssert.RegisterMainThread(Environment.CurrentManagedThreadId);
        ThreadAssert.RegisterUIThread(Environment.CurrentManagedThreadId);
        InfrastructureServices.MainThreadDispatcher = Stub.Of<IMainThreadDispatcher>();
        var written = new List<double>();
        var price = new PriceParameterViewModel("Price", Stub.Of<IMainThreadDrawing>(), () => 5262.9, written.Add,
            new PriceParameterViewModelValidator(), Stub.Of<IFullScreenChartSymbolProvider>(), new PrivateCancellationTokenFactory(),
            Stub.Of<IMainThreadDispatcher>(), new ValidationAdapterFactory(Stub.Of<ICurrentCultureService>(("CurrentCultureChangedEvent", new Event<ICurrentCultureChangedListener>()))));

        price.Value = 123456789;
        price.Value = 5262.9m;

        Assert.Equal(5262.9m, price.Value);
        Assert.Empty(written);
    }

    [Fact]
    public void A_dragged_channel_shows_its_distance_in_pips_and_keeps_it()
    {
        ThreadAssert.RegisterMainThread(Environment.CurrentManagedThreadId);
        Action<IMainThreadDrawing> pointsUpdated = null;
        var distance = 0.0123m;
        var written = new List<decimal?>();
        var pips = new PipsParameterViewModel(Stub.Of<IMainThreadDrawing>(("add_PointsUpdatedFromMainThread", (Func<object[], object>)(args => pointsUpdated = (Action<IMainThreadDrawing>)args[0]))),
            () => distance, written.Add, "Pips", Stub.Of<IFullScreenChartSymbolProvider>(("Symbol", TestSymbols.Create(bid: 1.1m, ask: 1.1002m))),
            new PrivateCancellationTokenFactory(), new PipsCalculationServiceImplementation());

        distance = 0.01567m;
        pointsUpdated(null);

        Assert.Equal(156.7m, pips.Value);
        Assert.Empty(written);
    }
}
