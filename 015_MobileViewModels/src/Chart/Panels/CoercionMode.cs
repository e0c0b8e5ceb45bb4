namespace Mobile.ViewModels.Chart.Panels;

/// <summary>
/// How the start of the visible range is kept within the bars when the chart scrolls.
/// </summary>
public enum CoercionMode
{
    Default,
    CoerceToNonScrollingArea,
    EndlessScrollingToTheFuture
}
