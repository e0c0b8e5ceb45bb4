/*
 * Outcome of adding funds to a follower: success, not enough money, or another error. The
 * remaining names are aliases of these three values.
 */
namespace Mobile.Domain.Copy.Followers.FundsManagement
{
    public enum DepositInvestmentResult
    {
        Success,
        NotEnoughMoney,
        UnspecifiedError,
        Error = UnspecifiedError,
        FundsAdded = Success,
        Done = Success,
        NotEnoughBalance = NotEnoughMoney,
    }
}
