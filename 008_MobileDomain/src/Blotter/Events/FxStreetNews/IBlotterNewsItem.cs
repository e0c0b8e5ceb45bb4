/*
 * News entry for the blotter with a title, summary and HTML body; only ImageUrl is nullable.
 */
namespace Mobile.Domain.Blotter.Events.FxStreetNews
{
    public interface IBlotterNewsItem : IBlotterItem
    {
        string Title { get; }
        string? ImageUrl { get; }
        string Summary { get; }
        string HtmlDescription { get; }
    }
}
