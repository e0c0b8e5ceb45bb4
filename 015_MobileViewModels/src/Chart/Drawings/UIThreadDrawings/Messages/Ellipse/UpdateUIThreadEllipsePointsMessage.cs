using Mobile.Domain.Drawings;

namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.Messages.Ellipse;

/// <summary>
/// Сообщение на обновление координат рисунка "Эллипс" в UI потоке
/// </summary>
/// <param name="DrawingId">
/// Id рисунка
/// </param>
/// <param name="TopLeftPoint">
/// Левая верхняя точка эллипса
/// </param>
/// <param name="BottomRightPoint">
/// Правая нижняя точка эллипса
/// </param>
public sealed record UpdateUIThreadEllipsePointsMessage
(
    string DrawingId,
    IPoint TopLeftPoint,
    IPoint BottomRightPoint
) : IUpdateUIThreadDrawingPointsMessage;
