using Mobile.Domain.Drawings;

namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.Messages.Beam
{
    /// <summary>
    /// Сообщение об обновлении координат Beam объекта из UI потока
    /// </summary>
    /// <param name="DrawingId">Id линии</param>
    /// <param name="StartPoint">Стартовая точка линии</param>
    /// <param name="EndPoint">Конечная точка линии</param>
    public sealed record UpdateUIThreadBeamPointsMessage(string DrawingId, IPoint StartPoint, IPoint EndPoint) : IUpdateUIThreadDrawingPointsMessage;
}
