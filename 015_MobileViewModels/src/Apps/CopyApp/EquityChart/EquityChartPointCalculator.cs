/*
 * Converts an equity series into chart points. Each equity gets one x position spread across the
 * view width by its index. Its y comes from a selected value passed through the y transformation.
 * A single equity is drawn as two identical points, so a flat line appears instead of a lone dot.
 * An empty series produces an empty array.
 */
using System;
using System.Collections.Generic;
using Mobile.ViewModels.Chart;
using Equity = Mobile.Domain.Copy.Equity.Equity;

namespace Mobile.ViewModels.Apps.CopyApp.EquityChart;

public static class EquityChartPointCalculator
{
    public static TPoint[] CreatePoints<TPoint>
    (
        IYTransformation yTransformation,
        IReadOnlyList<Equity> equities,
        float viewWidth,
        Func<Equity, double> valueSelector,
        Func<float, float, TPoint> pointFactory
    )
    {
        //if there is only one same point, draw two points to show straight graph
        var pointCount = equities.Count == 1 ? 2 : equities.Count;

        // Uses pointCount rather than equities.Count, so the duplicated single point also gets its
        // own x position.
        var transformation = new IndexToPixelsTransformation(viewWidth, pointCount);
        var points = new TPoint[pointCount];

        var i = 0;

        // Clamps the index only when i has run past the last equity. With one equity, i = 1 equals
        // Count and maps back to 0, so both points use equities[0].
        int GetIndexInEquities()
        {
            var result = i;

            if (i == equities.Count)
                result -= 1;

            return result;
        }

        // i is shared with the local function, which is why it is declared outside the loop.
        for (; i < pointCount; i++)
        {
            var x = transformation.GetPixelByIndex(i);
            var value = valueSelector(equities[GetIndexInEquities()]);
            var y = (float)yTransformation.GetPixelByPrice(value);

            points[i] = pointFactory(x, y);
        }

        return points;
    }
}
