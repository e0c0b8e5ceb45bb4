namespace Mobile.ViewModels.Apps.TradeApp.History.DealDetails;

/// <summary>
/// Navigation parameters of the deal details screen: the id of the deal to show.
/// </summary>
public sealed class DealDetailsViewModelParameters
{
    public long DealId { get; set; }
}
