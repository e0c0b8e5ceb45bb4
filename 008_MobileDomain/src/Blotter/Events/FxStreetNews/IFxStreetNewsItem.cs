namespace Mobile.Domain.Blotter.Events.FxStreetNews;

/// <summary>
/// A news article shown in the blotter: title, picture, short summary and the full text as HTML.
/// </summary>
public interface IFxStreetNewsItem : IBlotterItem
{
    string Title { get; }

    string ImageUrl { get; }

    string Summary { get; }

    string HtmlDescription { get; }
}
