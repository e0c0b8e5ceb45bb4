/*
 * The text of a target story: a title, a summary, and all the details in one string.
 */
namespace Mobile.Domain.Trading.Signals.TradingCentral
{
    public interface ITradingCentralTargetStory
    {
        string Title { get; }
        string Summary { get; }
        string DetailsSeparatedByBlankLines { get; }
    }
}
