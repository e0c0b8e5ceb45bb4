/*
 * Classifies balance changes: deposits, withdrawals, position closes, strategy and partner
 * commissions, rebates, fees, bonuses, dividends, swaps, investments, sub-account moves and
 * transfers. Every base member has an explicit number from 0 to 38, so reordering members leaves
 * each name's integer value unchanged.
 */
namespace Mobile.Domain.Trade
{
    public enum ChangeBalanceType
    {
        Deposit = 0,
        Withdraw = 1,
        ClosePosition = 2,
        BalanceDepositStrategyCommissionInner = 3,
        WithdrawStrategyCommissionInner = 4,
        BalanceDepositPartnerCommission = 5,
        BalanceDepositPartnerSharedPercentageFromBroker = 6,
        BalanceDepositPartnerSharedPercentageFromSubPartner = 7,
        BalanceWithdrawPartnerSharedPercentage = 8,
        BalanceDepositRebate = 9,
        BalanceWithdrawRebate = 10,
        BalanceDepositStrategyCommissionOuter = 11,
        BalanceWithdrawStrategyCommissionOuter = 12,
        BalanceWithdrawBonusCompensation = 13,
        BalanceWithdrawPartnerSharedPercentageToBroker = 14,
        BalanceDepositDividends = 15,
        BalanceWithdrawDividends = 16,
        BalanceWithdrawGslCharge = 17,
        BalanceWithdrawRollover = 18,
        BalanceDepositNonWithdrawableBonus = 19,
        BalanceWithdrawNonWithdrawableBonus = 20,
        BalanceDepositSwap = 21,
        BalanceWithdrawSwap = 22,
        BalanceWithdrawInvestmentToStrategy = 23,
        BalanceDepositFromInvestor = 24,
        BalanceWithdrawByInvestor = 25,
        BalanceDepositReturnedInvestment = 26,
        BalanceDepositManagementFee = 27,
        BalanceWithdrawManagementFee = 28,
        BalanceDepositPerformanceFee = 29,
        BalanceWithdrawForSubAccount = 30,
        BalanceDepositToSubAccount = 31,
        BalanceWithdrawFromSubAccount = 32,
        BalanceDepositFromSubAccount = 33,
        BalanceWithdrawPerformanceFee = 34,
        BalanceWithdrawInactivityFee = 35,
        BalanceDepositTransfer = 36,
        BalanceWithdrawTransfer = 37,
        BalanceDepositConvertedBonus = 38,
        /// <summary>
        /// RewardPartner, RewardPartnerFirst and RewardPartnerNext alias the values 5, 6 and 7.
        /// They compare equal to those members and cannot appear beside them in one switch, and
        /// ToString on those values may return either name.
        /// </summary>
        RewardPartner = BalanceDepositPartnerCommission,
        RewardPartnerFirst = BalanceDepositPartnerSharedPercentageFromBroker,
        RewardPartnerNext = BalanceDepositPartnerSharedPercentageFromSubPartner,

    }
}
