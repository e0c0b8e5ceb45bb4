/*
 * Checks the chart drawing code against hand-worked pixels. The regular bars drawer and the line
 * chart's point builders get a DrawingArgs whose view port, zoom, data series and pixel transforms
 * are Fake proxies with simple linear mappings, so each expected coordinate can be traced by hand.
 * Lines the drawer emits are captured through the canvas fake's DrawLine. Fake<T> builds those
 * proxies with DispatchProxy, keyed by member name, so property getters are faked under their get_
 * names.
 */
using System.Reflection;
using Core.Tools.System;
using Mobile.AlgoModel.DataManager;
using Mobile.Domain.DataSeries;
using Mobile.ViewModels.Chart;
using Mobile.ViewModels.Chart.Colors;
using Mobile.ViewModels.Chart.Context.ViewPort;
using Mobile.Views.Canvas;
using Mobile.Views.TrendBars;

namespace Mobile.Infrastructure.Tests;

public class BarsDrawerTests
{
    [Fact]
    public void RegularBarsDrawerDrawsWickOpenAndCloseTicksOfEachVisibleBar()
    {
        var up = new Argb(255, 0, 200, 0);
        var down = new Argb(255, 200, 0, 0);
        // The lambdas ignore their arguments, so the bull and bear getters always return up and
        // down.
        var colors = Fake<IChartColorConfiguration>.Create(("get_BullBarChart", _ => up), ("get_BearBarChart", _ => down));

        // Three bars: up (10 -> 12), down (12 -> 11), flat (11 -> 11).
        double[] open = [10, 12, 11], high = [13, 12.5, 11.5], low = [9, 10.5, 10.5], close = [12, 11, 11];
        var dataManager = Fake<IUIThreadReadOnlyDataManager>.Create(
            ("get_RecordCount", _ => 3),
            ("get_Open", _ => Series(open)), ("get_High", _ => Series(high)), ("get_Low", _ => Series(low)), ("get_Close", _ => Series(close)));

        // With the first visible record at 0 and MaxVisibleIndex 2, all three bars are drawn.
        var viewPort = Fake<IViewPort>.Create(("get_XCoordinate", _ => new ChartXCoordinate(0, 0)), ("get_MaxVisibleIndex", _ => 2));
        var zoom = Fake<IZoomParameters>.Create(("get_BarWidthPixels", _ => 9.0), ("get_WickWidthPixels", _ => 1.0));
        // x = 100 + 20 * index; y = (20 - price) * 10.
        var calculator = Fake<IDateTimeTransformationCalculator>.Create(("GetPixelByIndex", args => 100 + 20 * (double)args[1]));
        // Price 13 maps to y 70 and price 9 to y 110, so higher prices sit higher on screen.
        var yTransformation = Fake<IYTransformation>.Create(("GetPixelByPrice", args => (20 - (double)args[0]) * 10));
        var lines = new List<(float X0, float Y0, float X1, float Y1, PaintKey Paint)>();
        // DrawLine returns void, so the body returns null after recording the call's coordinates
        // and paint.
        var canvas = Fake<IPixelCanvas>.Create(("DrawLine", args =>
        {
            lines.Add(((float)args[0], (float)args[1], (float)args[2], (float)args[3], (PaintKey)args[4]));
            return null;
        }));

        var args = new DrawingArgs(viewPort, zoom, dataManager, Fake<IDateTimeTransformation>.Create(), yTransformation, false, canvas, calculator);
        ITrendBarsDrawer drawer = new RegularBarsDrawer(colors);
        drawer.Draw(in args);

        // Each bar gives three lines in order, wick then open tick then close tick, so bar n
        // starts at index 3n.
        Assert.Equal(9, lines.Count);
        // Bar 0 at x 100: wick high 13 -> low 9, open tick 4 px to the left at 10, close tick 4 px to the right at 12.
        Assert.Equal((100f, 70f, 100f, 110f), (lines[0].X0, lines[0].Y0, lines[0].X1, lines[0].Y1));
        // Open 10 maps to y 100, and the tick runs left from x 96 to the bar's x 100.
        Assert.Equal((96f, 100f, 100f, 100f), (lines[1].X0, lines[1].Y0, lines[1].X1, lines[1].Y1));
        // Close 12 maps to y 80, and the tick runs right from 100 to 104.
        Assert.Equal((100f, 80f, 104f, 80f), (lines[2].X0, lines[2].Y0, lines[2].X1, lines[2].Y1));
        // Bar 1 at x 120 is a down bar, bar 2 at x 140 is flat and keeps the previous colour.
        Assert.Equal((120f, 75f, 120f, 95f), (lines[3].X0, lines[3].Y0, lines[3].X1, lines[3].Y1));
        // Bar 2's wick runs from high 11.5 (y 85) to low 10.5 (y 95) at index 6.
        Assert.Equal((140f, 85f, 140f, 95f), (lines[6].X0, lines[6].Y0, lines[6].X1, lines[6].Y1));
        Assert.All(lines.Take(3), line => Assert.Equal(new PaintKey(up, 1f, FillType.Stroke), line.Paint));
        Assert.All(lines.Skip(3), line => Assert.Equal(new PaintKey(down, 1f, FillType.Stroke), line.Paint));
    }

    [Fact]
    public void LinePointsAtTheNewestRecordsEndAtTheLastClose()
    {
        // Four closes; the view shows records 1 to 3, so the record after the last visible one lies past the end.
        double[] close = [10, 11, 12, 13];
        var dataManager = Fake<IUIThreadReadOnlyDataManager>.Create(("get_Close", _ => Series(close)));
        // The data fake has no get_RecordCount, so it returns 0; the points come from the close
        // series' own count.
        var viewPort = Fake<IViewPort>.Create(("get_XCoordinate", _ => new ChartXCoordinate(1, 0)), ("get_VisibleRecordCount", _ => 3));
        // x is 20 per record index and y is the price itself, so a point reads as (20 × index,
        // close).
        var calculator = Fake<IDateTimeTransformationCalculator>.Create(("GetPixelByIndex", args => 20 * (double)args[1]));
        var yTransformation = Fake<IYTransformation>.Create(("GetPixelByPrice", args => (double)args[0]));
        var args = new DrawingArgs(viewPort, null, dataManager, Fake<IDateTimeTransformation>.Create(), yTransformation, false, null, calculator);

        var points = LineChartTools.GetPoints(in args);

        // Records 0 to 3: the one before the first visible record through the last close.
        Assert.Equal(4, points.Length);
        // Record 3: x = 20 × 3 = 60, and y is its close, 13.
        Assert.Equal((60f, 13f), (points[3].X, points[3].Y));
    }

    [Fact]
    public void LinePointsEndAtTheLastCloseWhenTheNewerRecordsHaveNoClose()
    {
        // Records 3 and 4 have no close; the view shows records 1 and 2, so the scan after them meets only NaN.
        double[] close = [10, 11, 12, double.NaN, double.NaN];
        var dataManager = Fake<IUIThreadReadOnlyDataManager>.Create(("get_Close", _ => Series(close)));
        var viewPort = Fake<IViewPort>.Create(("get_XCoordinate", _ => new ChartXCoordinate(1, 0)), ("get_VisibleRecordCount", _ => 2));
        var calculator = Fake<IDateTimeTransformationCalculator>.Create(("GetPixelByIndex", args => 20 * (double)args[1]));
        var yTransformation = Fake<IYTransformation>.Create(("GetPixelByPrice", args => (double)args[0]));
        var args = new DrawingArgs(viewPort, null, dataManager, Fake<IDateTimeTransformation>.Create(), yTransformation, false, null, calculator);

        var points = LineChartTools.GetPoints(in args);

        // Points cover records 0 to 2; NaN records 3 and 4 add none, so the last point is record 2
        // at (40, 12).
        Assert.Equal(3, points.Length);
        Assert.Equal((40f, 12f), (points[2].X, points[2].Y));
    }

    [Fact]
    public void LinePointsStartAtTheFirstVisibleRecordWhenTheOlderRecordsHaveNoClose()
    {
        // Records 0 and 1 have no close; the view shows records 2 and 3.
        double[] close = [double.NaN, double.NaN, 12, 13];
        var dataManager = Fake<IUIThreadReadOnlyDataManager>.Create(("get_Close", _ => Series(close)));
        var viewPort = Fake<IViewPort>.Create(("get_XCoordinate", _ => new ChartXCoordinate(2, 0)), ("get_VisibleRecordCount", _ => 2));
        var calculator = Fake<IDateTimeTransformationCalculator>.Create(("GetPixelByIndex", args => 20 * (double)args[1]));
        var yTransformation = Fake<IYTransformation>.Create(("GetPixelByPrice", args => (double)args[0]));
        var args = new DrawingArgs(viewPort, null, dataManager, Fake<IDateTimeTransformation>.Create(), yTransformation, false, null, calculator);

        var points = LineChartTools.GetPoints(in args);

        // NaN records 0 and 1 add no point, so the first point is record 2 at x 40.
        Assert.Equal(2, points.Length);
        Assert.Equal((40f, 12f), (points[0].X, points[0].Y));
    }

    [Fact]
    public void RealPointsNearTheOldestRecordsKeepTheBidsOfAChartWithoutRealAsks()
    {
        // Four bars with real bids and no real asks; the view shows records 1 to 3.
        double[] open = [10, 11, 12, 13], ask = [double.NaN, double.NaN, double.NaN, double.NaN];
        bool[] realBid = [true, true, true, true], realAsk = [false, false, false, false];
        var dataManager = Fake<IUIThreadReadOnlyDataManager>.Create(("get_RecordCount", _ => 4),
            ("get_Open", _ => Series(open)), ("get_Ask", _ => Series(ask)), ("get_IsRealBid", _ => Series(realBid)), ("get_IsRealAsk", _ => Series(realAsk)));
        var viewPort = Fake<IViewPort>.Create(("get_XCoordinate", _ => new ChartXCoordinate(1, 0)), ("get_MaxVisibleIndex", _ => 3));
        var calculator = Fake<IDateTimeTransformationCalculator>.Create(("GetPixelByIndex", args => 20 * (double)args[1]));
        var yTransformation = Fake<IYTransformation>.Create(("GetPixelByPrice", args => (double)args[0]));
        var args = new DrawingArgs(viewPort, null, dataManager, Fake<IDateTimeTransformation>.Create(), yTransformation, false, null, calculator);

        var points = LineChartTools.GetRealPoints(in args);

        // Bids cover records 1 to 3 only (x 20, 40, 60); no point is added for record 0 before the
        // first visible one.
        Assert.Equal([(20f, 11f), (40f, 12f), (60f, 13f)], points.Bids.Select(p => (p.X, p.Y)));
        // Every IsRealAsk value is false, so no ask point is made even over the NaN asks.
        Assert.Empty(points.Asks);
    }

    /// <summary>
    /// A series fake over an array: the indexer reads args[0] as the index, and an index past the
    /// end throws from the array.
    /// </summary>
    private static IReadOnlyDataSeries<T> Series<T>(T[] values) where T : struct =>
        Fake<IReadOnlyDataSeries<T>>.Create(("get_Item", args => values[(int)args[0]]), ("get_Count", _ => values.Length));
}

/// <summary>
/// An implementation of any interface whose listed members run the given functions; every other
/// member returns the default of its type.
/// </summary>
public class Fake<T> : DispatchProxy where T : class
{
    /// <summary>
    /// Bodies are keyed by method name alone, so overloads of one name share a body.
    /// </summary>
    private Dictionary<string, Func<object[], object>> _members = new();

    public static T Create(params (string Name, Func<object[], object> Body)[] members)
    {
        // The proxy comes back typed as T but is a Fake<T>, hence the cast through object to set
        // its members; a name listed twice makes ToDictionary throw.
        var proxy = DispatchProxy.Create<T, Fake<T>>();
        ((Fake<T>)(object)proxy)._members = members.ToDictionary(m => m.Name, m => m.Body);
        return proxy;
    }

    protected override object Invoke(MethodInfo targetMethod, object[] args)
    {
        // The listed body gets the call's arguments as given and its result is returned uncast.
        if (_members.TryGetValue(targetMethod.Name, out var body))
        {
            return body(args);
        }

        // typeof(void) counts as a value type, so it is excluded to return null. A listed value
        // type gets its default (an int gives 0, a bool false), and reference types get null.
        var type = targetMethod.ReturnType;
        return type.IsValueType && type != typeof(void) ? Activator.CreateInstance(type) : null;
    }
}
