/*
 * Holds the session's trading account values and turns each write into change notifications.
 * Update overwrites every field from a values object; it first compares leverage, access rights
 * and the limited-risk flag so it can raise only the narrow events that apply, then raises the
 * general update. UpdateBalance and UpdateUsedMargin are single-field writers that do nothing when
 * the value is unchanged. Clear reuses Update with a fresh values object and then zeroes the used
 * margin. Every general update reaches both the plain Updated event and the listener list behind
 * UpdatedEvent.
 */
using System;
using Core.Tools.Extensions;
using Mobile.Domain.Account;
using Mobile.Domain.Application.Events;
using Mobile.Domain.Bonuses;
using Mobile.Domain.Listeners;
using Mobile.Domain.Traders;

namespace Mobile.Infrastructure.Server.Repositories.TradingAccount
{
    /// <summary>
    /// The one account info object of the session. The repository keeps this instance for the app's
    /// lifetime and writes the server's values into it, so subscribers never need to re-subscribe
    /// after a reconnect or an account switch.
    /// </summary>
    public sealed class TradingAccountInfo : ITradingAccountInfo
    {
        /// <summary>
        /// Listener-based counterpart of Updated; RaiseUpdated notifies this list right after the
        /// plain event, so subscribers of either style see the same updates.
        /// </summary>
        private readonly Event<IUpdatedEventListener> _updatedEvent = new Event<IUpdatedEventListener>();
        /// <summary>
        /// One listener list carries two callbacks, AccessRightsChanged and IsLimitedRiskChanged,
        /// each raised only when its own field changed.
        /// </summary>
        private readonly Event<ITradingAccountInfoAccessRightsAndRiskListener> _accessRightsOrRiskChanged =
            new Event<ITradingAccountInfoAccessRightsAndRiskListener>();

        public event Action Updated;
        /// <summary>
        /// Raised only from UpdateUsedMargin. Update never touches UsedMargin, because the values
        /// object carries no used margin.
        /// </summary>
        public event Action UsedMarginChanged;
        /// <summary>
        /// Carries the new leverage, which is already stored by the time handlers run.
        /// </summary>
        public event Action<decimal> LeverageChanged;

        public IEvent<IUpdatedEventListener> UpdatedEvent => _updatedEvent;
        public IEvent<ITradingAccountInfoAccessRightsAndRiskListener> AccessRightsOrRiskChanged => _accessRightsOrRiskChanged;

        public long Login { get; private set; }
        /// <summary>
        /// Starts empty, and Update maps a null broker name to empty, so readers never see null.
        /// </summary>
        public string BrokerName { get; private set; } = string.Empty;
        public EnvironmentType Type { get; private set; }
        public AccountType TraderAccountType { get; private set; }
        public DateTime RegistrationDate { get; private set; }
        public decimal Balance { get; private set; }
        public long BalanceVersion { get; private set; }
        /// <summary>
        /// Set only through UpdateUsedMargin, and Clear resets it to zero.
        /// </summary>
        public decimal UsedMargin { get; private set; }
        public decimal Leverage { get; private set; }
        public decimal? MarginStopoutLevel { get; private set; }
        public decimal? NonWithdrawableBonus { get; private set; }
        public decimal? BonusFromBroker { get; private set; }
        public decimal? BonusFromPartner { get; private set; }
        public decimal BonusConversionRate { get; private set; }
        public BonusConversionType BonusConversionType { get; private set; }
        public TraderAccessRights AccessRights { get; private set; }
        public bool IsLimitedRisk { get; private set; }
        public LimitedRiskMarginCalculationStrategy LimitedRiskMarginCalculationStrategy { get; private set; }
        public TotalMarginCalculationType TotalMarginCalculationType { get; private set; }
        public bool IsFakeSpreadBetting { get; private set; }
        public bool IsSwapFree { get; private set; }
        public bool IsPartner { get; private set; }
        public bool IsDealingDesk { get; private set; }
        public bool? AllowWorseGsl { get; private set; }
        public long? PriceStreamId { get; private set; }
        public long? GroupId { get; private set; }
        public bool SendOwnStatement { get; private set; }

        /// <summary>
        /// Takes every field from the given values, then raises the narrow events for the fields that
        /// changed and Updated once.
        /// </summary>
        public void Update(TradingAccountInfoValues values)
        {
            // These comparisons must come before the assignments below; once the fields are
            // overwritten both sides are equal and no narrow event would fire.
            var leverageChanged = Leverage != values.Leverage;
            var accessRightsChanged = AccessRights != values.AccessRights;
            var limitedRiskChanged = IsLimitedRisk != values.IsLimitedRisk;

            Login = values.Login;
            BrokerName = values.BrokerName ?? string.Empty;
            Type = values.Type;
            TraderAccountType = values.TraderAccountType;
            RegistrationDate = values.RegistrationDate;
            Balance = values.Balance;
            BalanceVersion = values.BalanceVersion;
            Leverage = values.Leverage;
            MarginStopoutLevel = values.MarginStopoutLevel;
            NonWithdrawableBonus = values.NonWithdrawableBonus;
            BonusFromBroker = values.BonusFromBroker;
            BonusFromPartner = values.BonusFromPartner;
            BonusConversionRate = values.BonusConversionRate;
            BonusConversionType = values.BonusConversionType;
            AccessRights = values.AccessRights;
            IsLimitedRisk = values.IsLimitedRisk;
            LimitedRiskMarginCalculationStrategy = values.LimitedRiskMarginCalculationStrategy;
            TotalMarginCalculationType = values.TotalMarginCalculationType;
            IsFakeSpreadBetting = values.IsFakeSpreadBetting;
            IsSwapFree = values.IsSwapFree;
            IsPartner = values.IsPartner;
            IsDealingDesk = values.IsDealingDesk;
            AllowWorseGsl = values.AllowWorseGsl;
            PriceStreamId = values.PriceStreamId;
            GroupId = values.GroupId;
            SendOwnStatement = values.SendOwnStatement;

            // The narrow events fire only after all fields are assigned, so a handler reading
            // other properties sees the complete new state. For example, leverage 100 changing to
            // 200 raises LeverageChanged(200).
            if (leverageChanged)
            {
                LeverageChanged.Raise(Leverage);
            }

            // Events are raised in a fixed order: leverage first, then access rights, then limited
            // risk, and Updated last. Updated is raised even when no field differed.
            RaiseAccessRightsOrRiskChanged(accessRightsChanged, limitedRiskChanged);
            RaiseUpdated();
        }

        /// <summary>
        /// A balance change reported on its own (a deposit or withdrawal); a null version keeps the
        /// current one.
        /// </summary>
        public void UpdateBalance(decimal balance, long? balanceVersion)
        {
            // Example: with balance 500 and version 7, a call with (500, null) or (500, 7) returns
            // without any event, (500, 8) stores version 8 and raises Updated, and (600, null)
            // stores 600 and keeps version 7.
            if (Balance == balance && (balanceVersion == null || balanceVersion == BalanceVersion))
            {
                return;
            }

            Balance = balance;
            BalanceVersion = balanceVersion ?? BalanceVersion;
            // A balance change raises only the general update; there is no balance-specific event.
            RaiseUpdated();
        }

        public void UpdateUsedMargin(decimal usedMargin)
        {
            // This is decimal value equality, so 10.0m and 10.00m count as unchanged and raise
            // nothing.
            if (UsedMargin == usedMargin)
            {
                return;
            }

            UsedMargin = usedMargin;
            UsedMarginChanged.Raise();
        }

        /// <summary>
        /// Back to the state before the first server answer: used when the connection is lost.
        /// </summary>
        public void Clear()
        {
            // Any field that differs from the defaults of a fresh values object raises its narrow
            // event here, and Updated is always raised.
            Update(new TradingAccountInfoValues());
            // This call is needed because Update leaves the used margin alone. It raises
            // UsedMarginChanged only if the used margin was not already zero.
            UpdateUsedMargin(decimal.Zero);
        }

        private void RaiseAccessRightsOrRiskChanged(bool accessRightsChanged, bool limitedRiskChanged)
        {
            // Both can fire from a single Update; access rights listeners are called before
            // limited-risk listeners.
            if (accessRightsChanged)
            {
                _accessRightsOrRiskChanged.ForEachListener(listener => listener.AccessRightsChanged());
            }

            if (limitedRiskChanged)
            {
                _accessRightsOrRiskChanged.ForEachListener(listener => listener.IsLimitedRiskChanged());
            }
        }

        private void RaiseUpdated()
        {
            Updated.Raise();
            _updatedEvent.ForEachListener(listener => listener.OnUpdated());
        }
    }
}
