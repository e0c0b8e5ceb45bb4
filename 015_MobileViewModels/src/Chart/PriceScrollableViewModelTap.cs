namespace Mobile.ViewModels.Chart;

/// <summary>
/// Which part of a price-scrollable item on the chart (trade, order, price alert) a tap hit.
/// </summary>
public enum PriceScrollableViewModelTap
{
    Undefined,
    TappedOnDetails,
    TappedOnStopLossProtection,
    TappedOnLanmeTorProtection
}
