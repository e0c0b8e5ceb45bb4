/*
 * Builds main-thread drawings from a JSON model plus an original drawing id, or builds prototypes
 * from a symbol name and drawing info.
 */
using Mobile.Domain.Chart.JsonObjects;

namespace Mobile.Domain.Drawings
{
    public interface IDrawingFactory
    {
        IMainThreadDrawing Create(DrawingBaseJson drawingJson, string originalDrawingId);
        IMainThreadDrawing CreatePrototype(string symbolName, DrawingInfoBase drawingInfo);
    }
}
