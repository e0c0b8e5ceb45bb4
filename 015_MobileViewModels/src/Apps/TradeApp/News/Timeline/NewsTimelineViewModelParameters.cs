namespace Mobile.ViewModels.Apps.TradeApp.News.Timeline;

/// <summary>
/// The symbol whose economic calendar the timeline shows: its name, and its base and quote assets
/// by their calendar names.
/// </summary>
public sealed class NewsTimelineViewModelParameters
{
    public string BaseAssetName { get; init; }

    public string QuoteAssetName { get; init; }

    public string SymbolName { get; init; }
}
