namespace Mobile.Domain.Drawings.Selection;

public enum EquidistantPriceChannelSelectedShape
{
    /// <summary>
    /// Frame is 4 here, after AdditionalMiddle; the numbers differ across the selection enums.
    /// </summary>
    Start = 0,
    Middle = 1,
    End = 2,
    AdditionalMiddle = 3,
    Frame = 4,

    /// <summary>
    /// Other names the chart views use for the same parts: the main line's handles and points,
    /// and the parallel line's middle handle, which sets the distance.
    /// </summary>
    StartPoint = Start,
    EndPoint = End,
    MainLineStartMarker = Start,
    MainLineMiddleMarker = Middle,
    MainLineEndMarker = End,
    AdditionalLineMiddleMarker = AdditionalMiddle,
    Distance = AdditionalMiddle
}
