namespace Mobile.ViewModels.Chart.Panels;

/// <summary>
/// Where the latest bar is relative to the visible area, and so which way the "scroll to the end"
/// button points.
/// </summary>
public enum ScrollToDefaultPositionKind
{
    InsideVisibleArea,
    FromPast,
    FromFuture
}
