/*
 * Describes a horizontal line copy whose price is nullable, so it can be unset.
 */
using Mobile.Domain.Drawings;
using Mobile.Domain.Drawings.HorizontalLine;
namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;

public interface IUIThreadHorizontalLine : IUIThreadDrawing
{
    double? Price { get; set; }
}
