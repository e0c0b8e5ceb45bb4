/*
 * Checks that a trend line's opacity percent lives in the alpha of the colour held by its
 * TrendLineDrawingJson. A second MainThreadTrendLine built over the same json object therefore
 * reads what the first one set.
 */
using Core.Tools.System;
using Core.Tools.Threading.Asserts;
using Mobile.Domain.Chart.JsonObjects;
using Mobile.Domain.Drawings.Beam;

namespace Mobile.Domain.Tests;

/// <summary>
/// A drawing's opacity is kept as its colour's alpha: a trend line made again from the saved drawing reads the percent
/// that was set on it.
/// </summary>
public class DrawingOpacityTests
{
    [Fact]
    public void A_trend_line_set_to_35_percent_reads_35_when_made_again_from_its_saved_colour()
    {
        // Registers the test's own thread as the main thread before any MainThreadTrendLine is
        // made.
        ThreadAssert.RegisterMainThread(Environment.CurrentManagedThreadId);
        var json = new TrendLineDrawingJson
        {
            Points = new Drawing2PointsJson { PointA = new DrawingPointJson(), PointB = new DrawingPointJson() },
            Parameters = new CommonTrendLineParametersJson { Color = Argb.From(255, 0xAA, 0x89, 0xC6) }
        };

        // The setter writes into json.Parameters.Color; this line object is then dropped, and only
        // the json carries the 35.
        new MainThreadTrendLine(json, null).OpacityPercent = 35;

        Assert.Equal(35, new MainThreadTrendLine(json, null).OpacityPercent);
    }

    [Fact]
    public void A_trend_line_with_no_colour_keeps_its_opacity_when_a_colour_is_set()
    {
        ThreadAssert.RegisterMainThread(Environment.CurrentManagedThreadId);
        var json = new TrendLineDrawingJson
        {
            Points = new Drawing2PointsJson { PointA = new DrawingPointJson(), PointB = new DrawingPointJson() },
            Parameters = new CommonTrendLineParametersJson()
        };
        var trendLine = new MainThreadTrendLine(json, null);

        trendLine.SetArgbIncludingLevels(Argb.From(255, 0xAA, 0x89, 0xC6));

        // The colour given has alpha 255, yet MinOpacity is expected, so a colour set on a line
        // that had none does not bring its own alpha.
        Assert.Equal(trendLine.MinOpacity, trendLine.OpacityPercent);
    }
}
