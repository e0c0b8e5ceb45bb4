/*
 * Reports whether a chart mode lets the user drag or zoom; only DragOrZoom does.
 */
using Mobile.ViewModels.Chart;

namespace Mobile.ViewModels.Chart.Extensions
{
    public static class ChartModeExtensions
    {
        public static bool IsInteractionAllowed(this ChartMode chartMode) => chartMode == ChartMode.DragOrZoom;
    }
}
