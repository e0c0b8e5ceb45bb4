/*
 * Base for broker message items: it passes the id, item type, time and analytic type to
 * BlotterItemBase, and keeps the title, image link, summary and HTML body as read-only strings.
 */
using Mobile.Domain.Blotter.Events.FxStreetNews;
using System;

namespace Mobile.Domain.Blotter.Events.BrokerMessages;

public class BrokerMessageNewsItem : BlotterItemBase, IBrokerMessageNewsItem
{
    /// <summary>
    /// The item type comes from the caller, so this one class can serve several blotter types.
    /// </summary>
    public BrokerMessageNewsItem(long dynamicAndNotUniqueId, BlotterItemType itemType, DateTime utcItemTime, 
        string analyticItemType, string title, string imageUrl, string summary, string htmlDescription) : 
        base(dynamicAndNotUniqueId, itemType, utcItemTime, analyticItemType)
    {
        Title = title;
        ImageUrl = imageUrl;
        Summary = summary;
        HtmlDescription = htmlDescription;
    }

    public string Title { get; }
    public string ImageUrl { get; }
    public string Summary { get; }
    public string HtmlDescription { get; }
}
