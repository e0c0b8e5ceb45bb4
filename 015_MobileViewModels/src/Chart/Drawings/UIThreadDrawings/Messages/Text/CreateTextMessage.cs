/*
 * Immutable record carrying what is needed to create a text drawing: both ids, the anchor point,
 * the size in dp, and a prototype flag that defaults to false.
 */
namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.Messages.Text;

public sealed record CreateTextMessage(string DrawingId, string OriginalDrawingId, Mobile.Domain.Drawings.IPoint APoint, double WidthInDp, double HeightInDp, bool IsPrototype = false) : Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.Messages.ICreateDrawingMessage
{
    /// <summary>
    /// Always reports Text, whatever the record's values; it is a computed property, so it takes no
    /// part in record equality.
    /// </summary>
    public Mobile.Domain.Drawings.UIThreadDrawingType DrawingType => Mobile.Domain.Drawings.UIThreadDrawingType.Text;
}
