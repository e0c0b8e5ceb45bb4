/*
 * Extends the broker news item with one symbol held as a plain string; the constructor forwards
 * every other argument unchanged to BrokerMessageNewsItem.
 */
using Mobile.Domain.Symbols;
using System;

namespace Mobile.Domain.Blotter.Events.BrokerMessages;

public class BrokerMessageAffectedSymbolsItem : BrokerMessageNewsItem, IBrokerMessageAffectedSymbolNewsItem
{
    public BrokerMessageAffectedSymbolsItem(long dynamicAndNotUniqueId, BlotterItemType itemType, DateTime utcItemTime,
        string analyticItemType, string title, string imageUrl, string summary, string htmlDescription, string symbolModel) : 
        base(dynamicAndNotUniqueId, itemType, utcItemTime, analyticItemType, title, imageUrl, summary, htmlDescription)
    {
        // The parameter named symbolModel is a string here, not an ISymbol.
        Symbol = symbolModel;
    }

    public string Symbol { get; }
}
