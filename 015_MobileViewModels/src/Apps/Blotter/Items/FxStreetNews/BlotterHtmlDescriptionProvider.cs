using System.Net;
using Core.Container;
using Mobile.Domain.Blotter.Events.FxStreetNews;

namespace Mobile.ViewModels.Apps.Blotter.Items.FxStreetNews;

/// <summary>
/// Wraps the item's HTML description in a page scaled to the device: the title as a heading, the
/// image when the item has one, then the description as it came.
/// </summary>
[Export(InstanceKind.Singleton, typeof(IBlotterHtmlDescriptionProvider))]
public class BlotterHtmlDescriptionProvider : IBlotterHtmlDescriptionProvider
{
    public string GetHtml(IBlotterNewsItem fxStreetNewsItem)
    {
        string image = string.IsNullOrEmpty(fxStreetNewsItem.ImageUrl)
            ? string.Empty
            : $"<img src=\"{WebUtility.HtmlEncode(fxStreetNewsItem.ImageUrl)}\" style=\"max-width:100%\"/>";

        return "<html><head><meta charset=\"utf-8\"/>" +
               "<meta name=\"viewport\" content=\"width=device-width, initial-scale=1\"/></head><body>" +
               $"<h3>{WebUtility.HtmlEncode(fxStreetNewsItem.Title)}</h3>{image}{fxStreetNewsItem.HtmlDescription}" +
               "</body></html>";
    }
}
