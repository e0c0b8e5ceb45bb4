namespace Mobile.Domain.Drawings.Annotations;

/// <summary>
/// Marks a drawing message type with the drawing it belongs to and what it does, so the message
/// can be told apart without reading it.
/// </summary>
[AttributeUsage(AttributeTargets.Class, Inherited = false)]
public sealed class DrawingMessageAttribute : Attribute
{
    public UIThreadDrawingType Type { get; set; }

    public DrawingMessageType MessageType { get; set; }
}
