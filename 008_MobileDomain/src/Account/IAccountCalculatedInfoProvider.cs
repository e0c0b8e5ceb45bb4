using System;
using Mobile.Domain.Listeners;

namespace Mobile.Domain.Account
{
    /// <summary>
    /// Figures of the current account computed from its balance, bonuses, used margin and the
    /// profit of open positions. Updated is raised when any of them changes.
    /// </summary>
    public interface IAccountCalculatedInfoProvider : IUpdatedEventListener, IDisposable
    {
        event Action Updated;

        decimal Equity { get; }

        decimal FreeMargin { get; }

        decimal ActiveBonus { get; }

        /// <summary>
        /// Equity as a percentage of used margin; null while no margin is used.
        /// </summary>
        decimal? MarginLevel { get; }

        decimal NetProfit { get; }

        decimal GrossProfit { get; }

        decimal CashEquity { get; }

        decimal AvailableForWithdrawal { get; }
    }
}
