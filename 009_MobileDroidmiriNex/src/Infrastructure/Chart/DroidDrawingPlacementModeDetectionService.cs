/*
 * Android variant of drawing placement detection that keeps the base logic built on chart settings
 * persistence but reports that manual placement from the drawings screen is never possible.
 */
using Mobile.Domain.Chart.Settings;
using Mobile.Infrastructure.Chart;
using Mobile.Infrastructure.Chart.Drawings;

namespace Mobile.Droid.miriNex.Infrastructure.Chart
{
    public class DroidDrawingPlacementModeDetectionService : DrawingPlacementModeDetectionServiceBase
    {
        public DroidDrawingPlacementModeDetectionService(IChartSettingsPersistenceService chartSettingsPersistenceService) : base(chartSettingsPersistenceService)
        {
        }

        protected override bool CanManuallyPlaceFromDrawingsScreen()
        {
            return false;
        }
    }
}
