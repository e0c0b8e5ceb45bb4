/*
 * Builds a market state from sessions and an optional server UTC time.
 */
namespace Mobile.ViewModels.Controls.BalanceLine.MarketSessions.States;

internal interface IMarketStateFactory
{
    IMarketState Create(IEnumerable<IMarketSession> marketSessions, DateTime? serverUtc);
}
