/*
 * Read-only view of one introduced trader's account, contact, volume and rank data. The one
 * mutating call is UpdateRebate, and RebateUpdated is its change signal.
 */
using System;

namespace Mobile.Domain.Partner
{
    public interface IIntroducedTrader
    {
        int Login { get; }

        long Id { get; }

        DateTime CreationDateTime { get; }

        /// <summary>
        /// Nullable, unlike CreationDateTime, so readers must handle a missing value.
        /// </summary>
        DateTime? LastLoginDateTime { get; }

        decimal Balance { get; }

        string DepositCurrency { get; }

        int Rebate { get; }

        bool IsPartner { get; }

        string Name { get; }

        string Email { get; }

        string Phone { get; }

        decimal MonthlyVolumeInUsd { get; }

        decimal GroupMonthlyVolumeInUsd { get; }

        int RankId { get; }

        decimal PartnerBonus { get; }

        /// <summary>
        /// Carries no arguments, so handlers read Rebate again.
        /// </summary>
        event Action RebateUpdated;

        void UpdateRebate(int newRebate);
    }
}
