using Mobile.Domain.Drawings;

namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.Messages.Beam
{
    /// <summary>
    /// Сообщение об обновлении координат Beam объекта из основного потока приложения
    /// </summary>
    /// <param name="DrawingId">Id линии</param>
    /// <param name="StartPoint">Стартовая точка линии</param>
    /// <param name="EndPoint">Конечная точка линии</param>
    /// <param name="DrawingType">Тип рисуемой фигуры</param>
    public sealed record UpdateMainThreadBeamMessage(string DrawingId, IPoint StartPoint, IPoint EndPoint, UIThreadDrawingType DrawingType) : IUpdateMainThreadDrawingPointsMessage;
}
