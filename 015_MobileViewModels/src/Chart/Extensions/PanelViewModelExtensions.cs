/*
 * Pans the shared viewport horizontally: the current X coordinate is shifted by the pixel delta
 * using the zoom parameters, then the viewport controller applies it under the coercion mode and
 * its result is returned.
 */
using Mobile.ViewModels.Chart.Panels;

namespace Mobile.ViewModels.Chart.Extensions
{
    public static class PanelViewModelExtensions
    {
        public static bool MoveByXPixels(this IPanelViewModel panelViewModel, double deltaPixels, CoercionMode coercionMode)
        {
            IZoomParameters zoomParameters = panelViewModel.ChartContext.ZoomParameters;
            ChartXCoordinate oldValue = panelViewModel.ChartContext.ViewPort.XCoordinate;
            ChartXCoordinate newValue = oldValue.MoveByPixels(deltaPixels, zoomParameters);

            return panelViewModel.ViewPortController.UpdatePosition(newValue, coercionMode);
        }
    }
}
