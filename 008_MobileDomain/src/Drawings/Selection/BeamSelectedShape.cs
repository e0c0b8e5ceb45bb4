namespace Mobile.Domain.Drawings.Selection;

public enum BeamSelectedShape
{
    /// <summary>
    /// Start is 0, so default(BeamSelectedShape) is a handle, not Frame.
    /// </summary>
    Start = 0,
    Middle = 1,
    End = 2,
    Frame = 3
}
