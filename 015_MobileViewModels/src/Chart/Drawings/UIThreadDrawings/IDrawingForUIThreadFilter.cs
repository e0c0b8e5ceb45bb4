using Mobile.Domain.Drawings;
using Mobile.Domain.Repositories.Collections.Filtering;

namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;

/// <summary>
/// Decides which main-thread drawings get a UI-thread copy on one chart.
/// </summary>
public interface IDrawingForUIThreadFilter : IRepositoryItemsFilter<IMainThreadDrawing>
{
    /// <summary>
    /// Raises Changed, so that the copies are rebuilt (for example after the chart's symbol changed).
    /// </summary>
    void RaiseChanged();
}
