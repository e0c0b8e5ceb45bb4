/*
 * Describes a vertical line copy whose time is nullable, so it can be unset.
 */
using Mobile.Domain.Drawings;
using Mobile.Domain.Drawings.VerticalLine;
namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;

public interface IUIThreadVerticalLine : IUIThreadDrawing
{
    DateTime? DateTime { get; set; }
}
