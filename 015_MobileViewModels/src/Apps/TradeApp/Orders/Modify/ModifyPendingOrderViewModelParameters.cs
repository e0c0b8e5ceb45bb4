namespace Mobile.ViewModels.Apps.TradeApp.Orders.Modify;

/// <summary>
/// Navigation parameters of the modify screen of a pending order: which order, and whether the
/// screen was opened from the full-screen chart.
/// </summary>
public sealed class ModifyPendingOrderViewModelParameters
{
    public long OrderId { get; init; }

    public bool IsOpenedFromFullScreenChart { get; init; }
}
