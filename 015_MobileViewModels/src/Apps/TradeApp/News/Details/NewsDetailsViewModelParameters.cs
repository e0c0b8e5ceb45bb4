namespace Mobile.ViewModels.Apps.TradeApp.News.Details;

/// <summary>
/// Which economic event the news details screen shows: its id, the asset (currency) it belongs to
/// and its UTC time, which together look it up in the economic calendar.
/// </summary>
public sealed class NewsDetailsViewModelParameters
{
    public string NewsInfoId { get; init; }

    public System.DateTime DateTime { get; init; }

    public string Asset { get; init; }
}
