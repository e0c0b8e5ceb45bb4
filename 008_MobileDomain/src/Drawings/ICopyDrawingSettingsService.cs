/*
 * Copies a drawing into a JSON model, either its settings alone or its settings together with its
 * points.
 */
using Mobile.Domain.Chart.JsonObjects;

namespace Mobile.Domain.Drawings
{
    public interface ICopyDrawingSettingsService
    {
        DrawingBaseJson CopySettings(IMainThreadDrawing originalMainThreadDrawing);
        DrawingBaseJson CopySettingsAndPoints(IMainThreadDrawing originalMainThreadDrawing);
    }
}
