using System;
using Mobile.Domain.Account;
using Mobile.Domain.Bonuses;
using Mobile.Domain.Traders;

namespace Mobile.Infrastructure.Server.Repositories.TradingAccount
{
    /// <summary>
    /// One snapshot of the trader as the server sent it, already in domain units (money as decimals,
    /// leverage as a ratio, times in UTC). A fresh instance is the state before any answer.
    /// </summary>
    public sealed record TradingAccountInfoValues
    {
        public long Login { get; init; }
        public string BrokerName { get; init; } = string.Empty;
        public EnvironmentType Type { get; init; }
        public AccountType TraderAccountType { get; init; }
        public DateTime RegistrationDate { get; init; }
        public decimal Balance { get; init; }
        public long BalanceVersion { get; init; }
        public decimal Leverage { get; init; }
        public decimal? MarginStopoutLevel { get; init; }
        public decimal? NonWithdrawableBonus { get; init; }
        public decimal? BonusFromBroker { get; init; }
        public decimal? BonusFromPartner { get; init; }
        public decimal BonusConversionRate { get; init; }
        public BonusConversionType BonusConversionType { get; init; }
        public TraderAccessRights AccessRights { get; init; }
        public bool IsLimitedRisk { get; init; }
        public LimitedRiskMarginCalculationStrategy LimitedRiskMarginCalculationStrategy { get; init; }
        public TotalMarginCalculationType TotalMarginCalculationType { get; init; }
        public bool IsFakeSpreadBetting { get; init; }
        public bool IsSwapFree { get; init; }
        public bool IsPartner { get; init; }
        public bool IsDealingDesk { get; init; }
        public bool? AllowWorseGsl { get; init; }
        public long? PriceStreamId { get; init; }
        public long? GroupId { get; init; }
        public bool SendOwnStatement { get; init; }
    }
}
