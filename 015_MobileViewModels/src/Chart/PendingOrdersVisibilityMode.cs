namespace Mobile.ViewModels.Chart;

/// <summary>
/// Whether a chart shows the pending orders of its symbol.
/// </summary>
public enum PendingOrdersVisibilityMode
{
    Hidden,
    Visible
}
