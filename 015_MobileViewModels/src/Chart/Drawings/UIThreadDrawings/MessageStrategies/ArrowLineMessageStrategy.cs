/*
 * Supplies the arrow-line parts of a beam message strategy through three overrides of the base
 * class. One builds the UI-thread arrow line from a create message. One builds that create message
 * from a main-thread beam. One builds the message that carries the UI-thread points back to the
 * main thread. Points are passed through Clone() whenever they are copied into a message.
 */
using Core.Container;
using Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.Messages.Beam;
using Mobile.Domain.Drawings.Beam;
using Mobile.Domain.Extensions;
using Mobile.Domain.Drawings;

namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.MessageStrategies;

/// <summary>
/// The class keeps no fields, so every caller shares the same stateless instance.
/// </summary>
[Export(InstanceKind.Singleton, typeof(IArrowLineMessageStrategy))]
public sealed class ArrowLineMessageStrategy : BeamMessageStrategyBase<UIThreadArrowLine>, IArrowLineMessageStrategy
{
    protected override UIThreadArrowLine CreateUIThreadDrawing(CreateBeamMessage message)
    {
        return new UIThreadArrowLine(message.DrawingId, message.OriginalDrawingId, message.StartPoint,
            message.EndPoint, message.IsPrototype);
    }

    protected override CreateBeamMessage CreateMessageToCreateUIThreadDrawing(IMainThreadBeam drawing)
    {
        // IsPrototype comes from the runtime type: a beam that implements
        // IMainThreadDrawingPrototype gives true.
        return new CreateBeamMessage(drawing.InstanceId, drawing.OriginalDrawingId, UIThreadDrawingType.ArrowLine,
            drawing.StartPoint.Clone(), drawing.EndPoint.Clone(), drawing is IMainThreadDrawingPrototype);
    }

    protected override UpdateMainThreadBeamMessage CreateUpdateMainThreadDrawingPointsMessage(UIThreadArrowLine drawing)
    {
        return new UpdateMainThreadBeamMessage(drawing.DrawingId, drawing.StartPoint.Clone(),
            drawing.EndPoint.Clone(), UIThreadDrawingType.ArrowLine);
    }
}
