/*
 * A read-only view of one account's figures and flags. Change notification is split three ways: a
 * general update signal from the inherited interfaces, plain events for margin and leverage, and a
 * listener-based event for access rights and risk.
 */
using System;
using Mobile.Domain.Application.Events;
using Mobile.Domain.Bonuses;
using Mobile.Domain.Equality;
using Mobile.Domain.Traders;

namespace Mobile.Domain.Account
{
    /// <summary>
    /// The trading server's view of the logged-in trader account. Updated is raised after any
    /// field changes; the narrower events only for their own fields.
    /// </summary>
    public interface ITradingAccountInfo : INotifyUpdated, INotifyUpdatedEvent
    {
        long Login { get; }
        string BrokerName { get; }
        EnvironmentType Type { get; }
        AccountType TraderAccountType { get; }
        DateTime RegistrationDate { get; }
        decimal Balance { get; }
        long BalanceVersion { get; }
        decimal UsedMargin { get; }
        decimal Leverage { get; }
        decimal? MarginStopoutLevel { get; }
        decimal? NonWithdrawableBonus { get; }
        decimal? BonusFromBroker { get; }
        decimal? BonusFromPartner { get; }
        decimal BonusConversionRate { get; }
        BonusConversionType BonusConversionType { get; }
        TraderAccessRights AccessRights { get; }
        bool IsLimitedRisk { get; }
        LimitedRiskMarginCalculationStrategy LimitedRiskMarginCalculationStrategy { get; }
        TotalMarginCalculationType TotalMarginCalculationType { get; }
        bool IsFakeSpreadBetting { get; }
        bool IsSwapFree { get; }
        bool IsPartner { get; }
        bool IsDealingDesk { get; }
        bool? AllowWorseGsl { get; }
        long? PriceStreamId { get; }
        long? GroupId { get; }
        bool SendOwnStatement { get; }

        /// <summary>
        /// Carries no value, so a handler has to read UsedMargin itself after the event fires.
        /// </summary>
        event Action UsedMarginChanged;
        event Action<decimal> LeverageChanged;
        /// <summary>
        /// An IEvent of listeners instead of a C# event: a subscriber implements
        /// ITradingAccountInfoAccessRightsAndRiskListener and gets one callback for an
        /// access-rights change and a separate one for a limited-risk change.
        /// </summary>
        IEvent<ITradingAccountInfoAccessRightsAndRiskListener> AccessRightsOrRiskChanged { get; }
    }
}
