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
    Frame = 4
}
