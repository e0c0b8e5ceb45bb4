/*
 * Outcome of removing funds from a follower: success, insufficient funds, or another error. Every
 * other name is an alias of one of these three values.
 */
namespace Mobile.Domain.Copy.Followers.FundsManagement
{
    public enum WithdrawInvestmentResult
    {
        Success,
        InsufficientFunds,
        UnspecifiedError,
        NotEnoughFundsExceptOpenPositions = InsufficientFunds,
        Error = UnspecifiedError,
        Removed = Success,
        InsufficientFundsToRemoveFunds = InsufficientFunds,
        CantRemoveFunds = UnspecifiedError,
    }
}
