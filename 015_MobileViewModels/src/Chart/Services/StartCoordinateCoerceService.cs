/*
 * Normalises a chart start coordinate, which is a bar index plus a pixel offset. Afterwards the
 * offset lies within one total bar width and the index is not negative. In non-scrolling mode, the
 * index is also kept below the viewport's default start index.
 */
using Core.Container;
using Mobile.ViewModels.Chart.Context;
using Mobile.ViewModels.Chart.Panels;

namespace Mobile.ViewModels.Chart.Services;

[Export(InstanceKind.Singleton, typeof(IStartCoordinateCoerceService))]
public class StartCoordinateCoerceService : IStartCoordinateCoerceService
{
    public ChartXCoordinate Coerce(ChartXCoordinate desiredXCoordinate, CoercionMode coercionMode,
        IChartContext chartContext)
    {
        // Ensure OffsetPixels is within [0, TotalBarWidthPixels]
        ChartXCoordinate coercedValue = desiredXCoordinate;

        var totalBarWidth = chartContext.ZoomParameters.TotalBarWidthPixels;

        // Example with a total bar width of 10: (5, 23) becomes (6, 13) and then (7, 3), while (5,
        // -4) becomes (4, 6). An offset exactly equal to the width is kept as it is.
        while (coercedValue.OffsetPixels > totalBarWidth)
        {
            coercedValue = new ChartXCoordinate(coercedValue.Index + 1, coercedValue.OffsetPixels - totalBarWidth);
        }

        while (coercedValue.OffsetPixels < 0)
        {
            coercedValue = new ChartXCoordinate(coercedValue.Index - 1, coercedValue.OffsetPixels + totalBarWidth);
        }

        // Ensure that Index is non-negative
        if (coercedValue.Index < 0)
        {
            // The offset is reset as well, so the coordinate pins to the left edge of the first
            // bar.
            coercedValue = new ChartXCoordinate(0, 0);
        }

        // Coerce to non-scrolling area, if needed
        var coerceToNonScrollingArea = coercionMode == CoercionMode.CoerceToNonScrollingArea;
        if (coerceToNonScrollingArea)
        {
            var defaultStartIndex = chartContext.ViewPort.DefaultStartIndex;
            // A coordinate at or past the default start snaps to that start index with zero
            // offset.
            if (coercedValue.Index >= defaultStartIndex)
            {
                coercedValue = new ChartXCoordinate(defaultStartIndex, 0);
            }
        }

        return coercedValue;
    }
}
