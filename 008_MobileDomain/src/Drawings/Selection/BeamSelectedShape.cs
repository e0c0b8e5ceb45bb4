namespace Mobile.Domain.Drawings.Selection;

public enum BeamSelectedShape
{
    /// <summary>
    /// Start is 0, so default(BeamSelectedShape) is a handle, not Frame.
    /// </summary>
    Start = 0,
    Middle = 1,
    End = 2,
    Frame = 3,

    /// <summary>
    /// Other names the chart views use for the same parts: the start, middle and end handles
    /// (point, marker or dot) and the line itself. Each has the value of the part it names.
    /// </summary>
    StartPoint = Start,
    StartMarker = Start,
    StartDot = Start,
    MiddleMarker = Middle,
    MiddleDot = Middle,
    EndPoint = End,
    EndMarker = End,
    EndDot = End,
    Line = Frame,
    LineShape = Frame,
    LowerLine = Frame
}
