/*
 * Immutable snapshot of the market state. Prefix, active flag, session names and the wait until
 * the next session are fixed at construction, so comparing two snapshots shows what changed
 * between refreshes.
 */
namespace Mobile.ViewModels.Controls.BalanceLine.MarketSessions.States;

/// <inheritdoc />
internal sealed class MarketState : IMarketState
{
    private readonly string _sessionNames;
    private readonly TimeSpan _timeTillActive;

    public MarketState(string prefix, bool isActive, string sessionNames, TimeSpan timeTillActive)
    {
        Prefix = prefix;
        IsActive = isActive;
        _sessionNames = sessionNames;
        _timeTillActive = timeTillActive;
    }

    public string Prefix { get; }

    public bool IsActive { get; }

    public string GetSessionNames() => _sessionNames;

    public TimeSpan GetTimeTillActive() => _timeTillActive;
}
