/*
 * Creates the JSON model of a new drawing for a symbol name and drawing info.
 */
using Mobile.Domain.Chart.JsonObjects;

namespace Mobile.Domain.Drawings
{
    public interface IDrawingJsonFactory
    {
        DrawingBaseJson Create(string symbolName, DrawingInfoBase drawingType);
    }
}
