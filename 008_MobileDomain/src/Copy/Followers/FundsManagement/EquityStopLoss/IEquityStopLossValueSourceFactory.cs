/*
 * Creates value sources for the equity stop-loss bounds. It produces a maximum and a minimum for a
 * follower supplied through a repository item provider, and a minimum for the account chosen in
 * the selector.
 */
using Mobile.Domain.Copy.Followers.CopyingManagement.StartCopying.AccountSelector;
using Mobile.Domain.Repositories;

namespace Mobile.Domain.Copy.Followers.FundsManagement.EquityStopLoss
{
    public interface IEquityStopLossValueSourceFactory
    {
        IMaxEquityStopLossValueSource CreateMaxEquityStopLossValueSource(IRepositoryItemProvider<IFollower> followerProvider);
        IMinEquityStopLossValueSource CreateMinEquityStopLossValueSourceForFollower(IRepositoryItemProvider<IFollower> followerProvider);
        IMinEquityStopLossValueSource CreateMinEquityStopLossValueSourceForSelectedAccount(ISelectedAccountProvider selectedAccountProvider);
    }
}
