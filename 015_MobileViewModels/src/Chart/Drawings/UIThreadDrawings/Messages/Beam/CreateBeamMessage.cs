using Mobile.Domain.Drawings;

namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.Messages.Beam
{
    /// <summary>
    /// Сообщение о запросе создания Beam фигуры
    /// </summary>
    /// <param name="DrawingId">Drawing Id в UI</param>
    /// <param name="OriginalDrawingId">Drawing Id на клиенте</param>
    /// <param name="DrawingType">Тип рисуемой фигуры</param>
    /// <param name="StartPoint">Начальная точка</param>
    /// <param name="EndPoint">Конечная точка</param>
    /// <param name="IsPrototype">Признак, что линия создается по прототипу</param>
    public sealed record CreateBeamMessage(string DrawingId,
                                           string OriginalDrawingId,
                                           UIThreadDrawingType DrawingType,
                                           IPoint StartPoint,
                                           IPoint EndPoint,
                                           bool IsPrototype = false) : ICreateDrawingMessage;
}
