namespace Mobile.Domain.Drawings.Selection;

public enum PitchforkSelectedShape
{
    A = 0,
    B = 1,
    C = 2, 
    /// <summary>
    /// Has a D beyond A to C, though IMainThreadPitchfork exposes only PointA to PointC.
    /// </summary>
    D = 3,
    Frame = 4,

    /// <summary>
    /// Other names the chart views use for the same parts: the handle dots and the frame.
    /// </summary>
    ADot = A,
    BDot = B,
    CDot = C,
    DDot = D,
    FrameShape = Frame
}
