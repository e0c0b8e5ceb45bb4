/*
 * Optional symbol id and name passed to the market depth view model.
 */
namespace Mobile.ViewModels.Apps.TradeApp.MarketDepth;

public record MarketDepthViewModelParameter
{
    public long? SymbolId { get; init; }

    public string? SymbolName { get; init; }
}
