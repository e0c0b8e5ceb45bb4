/*
 * Adjusts a desired chart X coordinate under a coercion mode, using the chart context.
 */
using Mobile.ViewModels.Chart.Context;
using Mobile.ViewModels.Chart.Panels;

namespace Mobile.ViewModels.Chart;

public interface IStartCoordinateCoerceService
{
    ChartXCoordinate Coerce(ChartXCoordinate desiredXCoordinate, CoercionMode coercionMode, IChartContext chartContext);
}
