/*
 * Picks how a new drawing is placed. It returns AutoPlace only when the drawing comes from the
 * chart, or the subclass allows manual placement from the drawings screen, and the saved chart
 * options also carry the AutoPlaceDrawingsFromContextMenu flag. Every other case gives Begin.
 */
using Mobile.Domain.Chart;
using Mobile.Domain.Chart.Settings;
using Mobile.Domain.Drawings.PlacementMode;
using Mobile.Domain.TestInstrumentation;
using Mobile.ViewModels.Chart.Extensions;

namespace Mobile.Infrastructure.Chart.Drawings;

public abstract class DrawingPlacementModeDetectionServiceBase : MemoryTrackingObject, IDrawingPlacementModeDetectionService
{
    private readonly IChartSettingsPersistenceService _chartSettingsPersistenceService;

    protected DrawingPlacementModeDetectionServiceBase(IChartSettingsPersistenceService chartSettingsPersistenceService)
    {
        _chartSettingsPersistenceService = chartSettingsPersistenceService;
    }

    protected abstract bool CanManuallyPlaceFromDrawingsScreen();

    public DrawingPlacementMode GetPlacementMode(bool addedFromChart)
    {
        // Short-circuits: when addedFromChart is true, CanManuallyPlaceFromDrawingsScreen is never
        // called.
        var autoPlaceContextMenuOption = (addedFromChart || CanManuallyPlaceFromDrawingsScreen()) &&
                                    _chartSettingsPersistenceService.Options.HasBitFlag(ChartOption.AutoPlaceDrawingsFromContextMenu);

        return autoPlaceContextMenuOption ? DrawingPlacementMode.AutoPlace : DrawingPlacementMode.Begin;
    }
}
