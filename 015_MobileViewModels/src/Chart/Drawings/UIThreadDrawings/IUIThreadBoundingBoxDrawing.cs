using Mobile.Domain.Drawings;

namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;

/// <summary>
/// A filled drawing stored as the price/time points of the opposite corners A and C of its
/// bounding box (rectangle, ellipse).
/// </summary>
public interface IUIThreadBoundingBoxDrawing : IUIThreadFillableDrawing
{
    IPoint APoint { get; set; }
    IPoint CPoint { get; set; }
}
