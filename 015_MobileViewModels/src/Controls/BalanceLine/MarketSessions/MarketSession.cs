namespace Mobile.ViewModels.Controls.BalanceLine.MarketSessions;

/// <summary>
/// A forex session that opens at the same UTC time on five consecutive days from firstDay and
/// lasts the given duration; it may run past midnight.
/// </summary>
internal sealed class MarketSession : IMarketSession
{
    private const int TradingDaysPerWeek = 5;
    private readonly TimeSpan _duration;
    private readonly DayOfWeek _firstDay;
    private readonly TimeSpan _opensAtUtc;

    public MarketSession(string name, TimeSpan opensAtUtc, TimeSpan duration, DayOfWeek firstDay = DayOfWeek.Monday)
    {
        Name = name;
        _opensAtUtc = opensAtUtc;
        _duration = duration;
        _firstDay = firstDay;
    }

    public string Name { get; }

    public bool WorksAt(DateTime utcTime)
    {
        // An opening on the previous day may still be running past midnight.
        for (var date = utcTime.Date.AddDays(-1); date <= utcTime.Date; date = date.AddDays(1))
        {
            var start = date + _opensAtUtc;
            if (OpensOn(date) && start <= utcTime && utcTime < start + _duration)
            {
                return true;
            }
        }

        return false;
    }

    public TimeSpan TimeTillActive(DateTime utcTime)
    {
        if (WorksAt(utcTime))
        {
            return TimeSpan.Zero;
        }

        for (var date = utcTime.Date; date <= utcTime.Date.AddDays(7); date = date.AddDays(1))
        {
            var start = date + _opensAtUtc;
            if (OpensOn(date) && start > utcTime)
            {
                return start - utcTime;
            }
        }

        return TimeSpan.Zero;
    }

    private bool OpensOn(DateTime date) => ((int)date.DayOfWeek - (int)_firstDay + 7) % 7 < TradingDaysPerWeek;
}
