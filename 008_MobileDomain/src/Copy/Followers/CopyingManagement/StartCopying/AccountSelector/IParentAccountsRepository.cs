/*
 * Readiness-reporting collection of parent trader accounts, with an event for account updates.
 */
using System;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.CId.Account;
using Mobile.Domain.Repositories.Collections;

namespace Mobile.Domain.Copy.Followers.CopyingManagement.StartCopying.AccountSelector
{
    public interface IParentAccountsRepository : IReadyStatusProvider
    {
        IRepositoryItems<ICIdTraderAccount> Accounts { get; }

        /// <summary>
        /// Looks up the parent account belonging to a given follower.
        /// </summary>
        ICIdTraderAccount FindParentAccount(IFollower follower);
        
        event Action AccountUpdated;
    }
}
