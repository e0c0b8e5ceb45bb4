/*
 * Marks an arrow line as a UI-thread beam-like drawing with nothing added.
 */
using Mobile.Domain.Drawings;
namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;

public interface IUIThreadArrowLine : IUIThreadBeamBase
{
}
