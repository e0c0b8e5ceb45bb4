/*
 * Declares a filter over followers for the investment selection. MatchesTheFilter tests a single
 * follower, and the Changed event reports that the filter's outcome may now differ.
 */
using System;
using System.Linq;
using Core.Container;
using Mobile.Domain.Copy.Followers;
using Mobile.Domain.CId.Account;
using Mobile.Domain.Copy.Followers.Account;
using Mobile.Domain.Copy.Followers.CopyingManagement.StartCopying.AccountSelector;
using Mobile.Domain.Instrumentation;
using Mobile.Domain.Repositories.Collections.Filtering;

namespace Mobile.ViewModels.Apps.CopyApp.Copying.SelectInvestment
{
    public interface ISelectInvestmentFollowersFilter : IRepositoryItemsFilter<IFollower>
    {
        bool MatchesTheFilter(IFollower follower);
        event Action Changed;
    }
}
