/*
 * Turns a blotter news item into an HTML description string.
 */
using Mobile.Domain.Blotter.Events.FxStreetNews;

namespace Mobile.ViewModels.Apps.Blotter.Items.FxStreetNews;

public interface IBlotterHtmlDescriptionProvider
{
    string GetHtml(IBlotterNewsItem fxStreetNewsItem);
}
