/*
 * Completes the beam strategy with the parts tied to UIThreadBeam: building the copy from a create
 * message, and building both the create message and the reverse points message.
 */
using Core.Container;
using Mobile.Domain.Drawings;
using Mobile.Domain.Drawings.Beam;
using Mobile.Domain.Extensions;
using Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.Messages.Beam;

namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.MessageStrategies;

/// <summary>
/// Trend lines and rays; their messages carry UIThreadDrawingType.Beam.
/// </summary>
[Export(InstanceKind.SingleInstance, typeof(IBeamMessageStrategy))]
public sealed class BeamMessageStrategy : BeamMessageStrategyBase<UIThreadBeam>, IBeamMessageStrategy
{
    protected override UIThreadBeam CreateUIThreadDrawing(CreateBeamMessage message)
    {
        return new UIThreadBeam(message.DrawingId, message.OriginalDrawingId, message.StartPoint, message.EndPoint, message.IsPrototype);
    }

    protected override CreateBeamMessage CreateMessageToCreateUIThreadDrawing(IMainThreadBeam drawing)
    {
        // The type is always Beam here; the prototype flag is true only when the main-thread
        // drawing implements IMainThreadDrawingPrototype.
        return new CreateBeamMessage(drawing.InstanceId, drawing.OriginalDrawingId, UIThreadDrawingType.Beam,
            drawing.StartPoint.Clone(), drawing.EndPoint.Clone(), drawing is IMainThreadDrawingPrototype);
    }

    protected override UpdateMainThreadBeamMessage CreateUpdateMainThreadDrawingPointsMessage(UIThreadBeam drawing)
    {
        // Built from the copy's current points; the base's UpdateMainThreadDrawingPoints writes
        // such a message into a main beam.
        return new UpdateMainThreadBeamMessage(drawing.DrawingId, drawing.StartPoint.Clone(), drawing.EndPoint.Clone(),
            UIThreadDrawingType.Beam);
    }
}
