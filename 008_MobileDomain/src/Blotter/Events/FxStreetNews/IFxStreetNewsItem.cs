namespace Mobile.Domain.Blotter.Events.FxStreetNews;

/// <summary>
/// A news article shown in the blotter: title, picture, short summary and the full text as HTML
/// (the members of IBlotterNewsItem).
/// </summary>
public interface IFxStreetNewsItem : IBlotterNewsItem
{
}
