/*
 * Two distinct values; Withdraw is an alias equal to Withdrawal.
 */
namespace Mobile.Domain.Bonuses
{
    public enum BonusType
    {
        Deposit,
        Withdrawal,
        Withdraw = Withdrawal,
    }
}
