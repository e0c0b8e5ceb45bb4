/*
 * Extends the broker news item with the symbol object and trade side of an order to create, and
 * forwards all shared fields to BrokerMessageNewsItem.
 */
using Mobile.Domain.Symbols;
using Mobile.Domain.Traders;
using System;

namespace Mobile.Domain.Blotter.Events.BrokerMessages;

public class BrokerMessageCreateNewOrderItem : BrokerMessageNewsItem, IBrokerMessageCreateNewOrderItem
{
    public BrokerMessageCreateNewOrderItem(long dynamicAndNotUniqueId, BlotterItemType itemType, DateTime utcItemTime,
        string analyticItemType, string title, string imageUrl, string summary, string htmlDescription,
        ISymbol symbolModel, TradeSide tradeSide) : 
        base(dynamicAndNotUniqueId, itemType, utcItemTime, analyticItemType, title, imageUrl, summary, htmlDescription)
    {
        // Unlike the affected-symbols item, this keeps a full ISymbol reference rather than a name
        // string.
        SymbolModel = symbolModel;
        TradeSide = tradeSide;
    }

    public ISymbol SymbolModel { get; }
    public TradeSide TradeSide { get; }
}
