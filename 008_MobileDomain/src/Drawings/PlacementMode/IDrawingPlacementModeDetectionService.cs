/*
 * Chooses a placement mode from whether the drawing was added from the chart sheet.
 */
namespace Mobile.Domain.Drawings.PlacementMode;

public interface IDrawingPlacementModeDetectionService
{
    DrawingPlacementMode GetPlacementMode(bool addedFromChartSheet);
}
