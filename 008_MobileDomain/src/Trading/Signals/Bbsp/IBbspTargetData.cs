/*
 * Holds the data of one target: ids, title, description and its update text, direction, term, an
 * optional rating, price levels and an embedded image. Date is a string rather than a DateTime, so
 * readers have to parse it. Every price level is a nullable decimal, including the three
 * resistance and three support levels, so any of them may be missing.
 */
namespace Mobile.Domain.Trading.Signals.Bbsp
{
    public interface IBbspTargetData
    {
        long Id { get; }
        long OriginalId { get; }
        string Title { get; }
        string Date { get; }
        string Description { get; }
        TargetDirection Direction { get; }
        TargetTerm Term { get; }
        BbspTargetRating? Rating { get; }
        decimal? ConfirmationLevel { get; }
        decimal? Target { get; }
        decimal? TargetAlt { get; }
        decimal? TargetMin { get; }
        decimal? TargetMax { get; }
        string SymbolAlias { get; }
        decimal? Pivot { get; }
        decimal? Entry { get; }
        /// <summary>
        /// ImageData is raw bytes, and ImageFormat says whether they are Gif, Png or Pdf.
        /// </summary>
        byte[] ImageData { get; }
        BbspTargetImageFormat ImageFormat { get; }
        decimal? Resist { get; }
        decimal? Resist2 { get; }
        decimal? Resist3 { get; }
        decimal? Support { get; }
        decimal? Support2 { get; }
        decimal? Support3 { get; }
        string DescriptionUpdate { get; }
    }
}
