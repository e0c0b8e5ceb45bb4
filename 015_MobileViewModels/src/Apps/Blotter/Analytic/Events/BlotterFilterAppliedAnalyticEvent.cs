using System.Linq;
using System.Runtime.CompilerServices;
using Mobile.Domain.Analytic.Events;
using Mobile.ViewModels.Apps.Blotter.Filter;

namespace Mobile.ViewModels.Apps.Blotter.Analytic.Events;

/// <summary>
/// Filter choices for the feed. Single options are plain flags. Group values are nullable so that
/// null can report a partially applied group.
/// </summary>
public sealed record BlotterFilterAppliedAnalyticEvent : IAnalyticEvent
{
    /// <summary>
    /// Represents the state of market analysis filter, where <b> true </b> means the filtration is applied and <b> false </b> in opposite.
    /// </summary>
    public bool? MarketAnalysisFilterValue { get; set; }

    /// <summary>
    /// Represents the state of calendar filter, where <b> true </b> means the filtration is applied and <b> false </b> in opposite.
    /// </summary>
    public bool CalendarFilterValue { get; set; }

    /// <summary>
    /// Represents the state of autochartist filter, where <b> true </b> means the filtration is applied and <b> false </b> in opposite.
    /// </summary>
    public bool AutochartistFilterValue { get; set; }

    /// <summary>
    /// Represents the state of trading central filter, where <b> true </b> means the filtration is applied and <b> false </b> in opposite.
    /// </summary>
    public bool TradingCentralFilterValue { get; set; }

    /// <summary>
    /// Represents the state of financial news filter, where <b> true </b> means the filtration is applied and <b> false </b> in opposite.
    /// </summary>
    public bool FinancialNewsFilterValue { get; set; }

    /// <summary>
    /// Represents the state of crypto news filter, where <b> true </b> means the filtration is applied and <b> false </b> in opposite.
    /// </summary>
    public bool CryptoNewsFilterValue { get; set; }

    /// <summary>
    /// Takes <b>null</b> value, if the filtration is applied partially, <b>false</b> - if it is not applied at all,
    /// <b>true</b> - if it is applied entirely. (Value is also applied if account-wide condition executes, so
    /// there is no way to determine whether it was applied by dint of this filter, or by dint account-wide condition.)
    /// </summary>
    public bool? AllTradingAccountsFilterValue { get; set; }

    /// <summary>
    /// Takes <b>null</b> value, if the filtration is applied partially, <b>false</b> - if it is not applied at all,
    /// <b>true</b> - if it is applied entirely. (Value is also applied if account-wide condition executes, so
    /// there is no way to determine whether it was applied by dint of this filter, or by dint account-wide condition.)
    /// </summary>
    public bool? TradingEventsFilterValue { get; set; }
    /// <summary>
    /// These per-option flags cannot report a partial state; only the nullable group values can.
    /// </summary>
    public bool MarketOrderFilledFilterValue { get; set; }
    public bool PendingOrderFilledFilterValue { get; set; }
    public bool PositionModifiedFilterValue { get; set; }
    public bool PositionClosedFilterValue { get; set; }
    public bool PendingOrderRejectedFilterValue { get; set; }

    /// <summary>
    /// Possible values: <b>[null, false, true]</b>. <br/>
    /// <b>null</b> if the filtration is applied partially,
    /// <b>false</b> - <b>not []</b> applied at all, <b>true</b> - applied entirely.
    /// </summary>
    public bool? TransactionsFilterValue { get; set; }
    public bool DepositFilterValue { get; set; }
    public bool WithdrawalFilterValue { get; set; }

    /// <summary>
    /// Takes <b>null</b> value, if the filtration is applied partially, <b>false</b> - if it is not applied at all,
    /// <b>true</b> - if it is applied entirely. (Value is also applied if account-wide condition executes, so
    /// there is no way to determine whether it was applied by dint of this filter, or by dint account-wide condition.)
    /// </summary>
    public bool? CopyEventsFilterValue { get; set; }
    public bool InvestorAlertsFilterValue { get; set; }
    public bool ProviderAlertsFilterValue { get; set; }

    /// <summary>
    /// Takes <b>null</b> value, if the filtration is applied partially, <b>false</b> - if it is not applied at all,
    /// <b>true</b> - if it is applied entirely. (Value is also applied if account-wide condition executes, so
    /// there is no way to determine whether it was applied by dint of this filter, or by dint account-wide condition.)
    /// </summary>
    public bool? CtidEventsFilterValue { get; set; }
    public bool LoginFilterValue { get; set; }
    public bool AccountCreatedFilterValue { get; set; }

    /// <summary>
    /// Folds one group's option flags into a tri-state value: false when none are set, true when
    /// all are, null for any mix. Example: (true, false, true) has 2 of 3 set, so the result is
    /// null.
    /// </summary>
    private static bool? CalculateGroupValue(params bool[] groupOptionsValues)
    {
        int trueOptionsCount = groupOptionsValues.Count(a => a);

        // This check must come before the all-set test. For an empty group the count and Length
        // are both zero, and this order makes the result false rather than true.
        if (trueOptionsCount == 0)
        {
            return false;
        }

        // At least one flag is set here. The count equals Length only when every option in the
        // group is applied.
        if (trueOptionsCount == groupOptionsValues.Length)
        {
            return true;
        }

        // Some but not all options are set, so the group counts as partially applied.
        return null;
    }
}
