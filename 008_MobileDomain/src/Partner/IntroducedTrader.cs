/*
 * Holds one introduced trader's account, contact, volume and partner figures as read-only values
 * set once in the constructor. Rebate is the only value that can change after construction.
 * UpdateRebate stores the new value and then raises RebateUpdated, so subscribers read the new
 * value inside their handler.
 */
using Core.Tools.Extensions;

namespace Mobile.Domain.Partner
{
    public class IntroducedTrader : IIntroducedTrader
    {
        public int Login { get; }
        public long Id { get; }
        public DateTime CreationDateTime { get; }
        public DateTime? LastLoginDateTime { get; }
        public decimal Balance { get; }
        public string DepositCurrency { get; }
        public int Rebate { get; private set; }
        public bool IsPartner { get; }
        public string Name { get; }
        public string Email { get; }
        public string Phone { get; }
        public decimal MonthlyVolumeInUsd { get; }
        public decimal GroupMonthlyVolumeInUsd { get; }
        public int RankId { get; }
        public decimal PartnerBonus { get; }

        /// <summary>
        /// Arguments are stored as given, without validation, so null strings or negative amounts
        /// are kept as they are.
        /// </summary>
        public IntroducedTrader(int login,
                                long id,
                                DateTime creationDateTime,
                                DateTime? lastLoginDateTime,
                                decimal balance,
                                string depositCurrency,
                                int rebate,
                                bool isPartner,
                                string name,
                                string email,
                                string phone,
                                decimal monthlyVolumeInUsd,
                                decimal groupMonthlyVolumeInUsd,
                                int rankId,
                                decimal partnerBonus
        )
        {
            DepositCurrency = depositCurrency;
            Rebate = rebate;
            IsPartner = isPartner;
            Name = name;
            Email = email;
            Phone = phone;
            MonthlyVolumeInUsd = monthlyVolumeInUsd;
            GroupMonthlyVolumeInUsd = groupMonthlyVolumeInUsd;
            RankId = rankId;
            PartnerBonus = partnerBonus;
            Balance = balance;
            LastLoginDateTime = lastLoginDateTime;
            CreationDateTime = creationDateTime;
            Login = login;
            Id = id;
        }

        public event Action? RebateUpdated;

        /// <summary>
        /// There is no equality check, so passing the current value still raises RebateUpdated.
        /// TraderRank setters, by contrast, skip unchanged values.
        /// </summary>
        public void UpdateRebate(int newRebate)
        {
            // The value is assigned before raising, so a handler reading Rebate sees the new
            // value: UpdateRebate(30) on a rebate of 20 makes handlers read 30.
            Rebate = newRebate;
            RebateUpdated.Raise();
        }
    }
}
