namespace Mobile.Domain.Copy.Followers.Account
{
    /// <summary>
    /// Refreshes the copy accounts' balances whenever copying starts, stops or restarts, since each
    /// moves money between the parent account and the follower; it works from its creation on.
    /// </summary>
    public interface ICopyAccountsBalanceUpdatingService
    {
    }
}
