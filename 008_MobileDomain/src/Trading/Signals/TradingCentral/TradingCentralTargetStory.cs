/*
 * Story text attached to a target: title, summary and details.
 */
namespace Mobile.Domain.Trading.Signals.TradingCentral;

public record TradingCentralTargetStory(string Title, string Summary, string DetailsSeparatedByBlankLines) : ITradingCentralTargetStory;
