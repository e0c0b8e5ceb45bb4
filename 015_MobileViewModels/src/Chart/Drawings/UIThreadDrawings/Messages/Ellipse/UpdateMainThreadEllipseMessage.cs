using Mobile.Domain.Drawings;

namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.Messages.Ellipse;

/// <summary>
/// Сообщение на обновление координат рисунка "Эллипс" в основном потоке
/// </summary>
/// <param name="DrawingId">
/// Id рисунка
/// </param>
/// <param name="APoint">
/// Первая точка эллипса
/// </param>
/// <param name="CPoint">
/// Последняя точка эллипса
/// </param>
public sealed record UpdateMainThreadEllipseMessage
(
    string DrawingId, 
    IPoint APoint, 
    IPoint CPoint
) : IUpdateMainThreadDrawingPointsMessage
{
    /// <summary>
    /// Тип рисунка
    /// </summary>
    public UIThreadDrawingType DrawingType => UIThreadDrawingType.Ellipse;
}
