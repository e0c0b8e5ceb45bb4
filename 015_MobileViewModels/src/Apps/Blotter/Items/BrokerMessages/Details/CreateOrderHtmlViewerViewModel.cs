/*
 * Two init-only parameter records extend HtmlViewerViewModelParameters: one adds an optional
 * symbol, identifier and trade side, the other an optional currency and item id.
 */
namespace Mobile.ViewModels.Apps.Blotter.Items.BrokerMessages.Details
{
    using Mobile.Domain.Symbols;
    using Mobile.Domain.Traders;
    using Mobile.ViewModels.Browser.HtmlViewer;

    public record CreateOrderHtmlViewerViewModelParameters : HtmlViewerViewModelParameters
    {
        public ISymbol? Symbol { get; init; }

        public long? DynamicAndNotUniqueId { get; init; }

        public TradeSide TradeSide { get; init; }
    }

    public record ShowAffectedSymbolsHtmlViewModelParameters : HtmlViewerViewModelParameters
    {
        /// <summary>
        /// Both properties are nullable, so either may be left unset.
        /// </summary>
        public string? Currency { get; init; }
        public long? ItemId { get; init; }
    }
}
