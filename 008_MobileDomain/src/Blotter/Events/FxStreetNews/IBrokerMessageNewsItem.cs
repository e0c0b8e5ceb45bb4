namespace Mobile.Domain.Blotter.Events.FxStreetNews;

/// <summary>
/// A message from the broker, shown in the blotter like a news article.
/// </summary>
public interface IBrokerMessageNewsItem : IFxStreetNewsItem
{
}
