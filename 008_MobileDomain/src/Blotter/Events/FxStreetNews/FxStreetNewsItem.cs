/*
 * News blotter item that keeps a title, image link, summary and HTML body; the item type is chosen
 * by the caller and forwarded with the id, time and analytic type to BlotterItemBase.
 */
using System;

namespace Mobile.Domain.Blotter.Events.FxStreetNews;

public class FxStreetNewsItem : BlotterItemBase, IFxStreetNewsItem
{
    public FxStreetNewsItem(long dynamicAndNotUniqueId, BlotterItemType itemType, DateTime utcItemTime, 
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
