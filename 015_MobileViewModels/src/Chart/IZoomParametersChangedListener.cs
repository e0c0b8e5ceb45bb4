/*
 * Receives a no-argument notification that the zoom parameters changed.
 */
namespace Mobile.ViewModels.Chart;

public interface IZoomParametersChangedListener
{
    void OnZoomParametersChanged();
}
