using Mobile.Domain.Drawings;

namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.Messages.Ellipse;

/// <summary>
/// Сообщение на создание рисунка "Эллипс"
/// </summary>
/// <param name="DrawingId">
/// Id рисунка
/// </param>
/// <param name="OriginalDrawingId">
/// Id оригинала, если для создания используется прототип и
/// у созданного рисунка будет новый id
/// </param>
/// <param name="APoint">
/// Первая точка эллипса
/// </param>
/// <param name="CPoint">
/// Последняя точка эллипса
/// </param>
/// <param name="IsPrototype">
/// Создавать для прототипа или нет
/// </param>
public sealed record CreateEllipseMessage
(
    string DrawingId,
    string OriginalDrawingId,
    IPoint APoint,
    IPoint CPoint,
    bool IsPrototype = false
) : ICreateDrawingMessage
{
    /// <summary>
    /// Тип рисунка
    /// </summary>
    public UIThreadDrawingType DrawingType => UIThreadDrawingType.Ellipse;
}
