/*
 * Declares a filter over broker selector items. MatchesTheFilter tests a single broker, and the
 * Changed event signals that the filter itself has changed.
 */
using System;
using System.Linq;
using Mobile.Domain.Copy.Followers;
using Mobile.Domain.Copy.Followers.CopyingManagement.StartCopying.AccountSelector;
using Mobile.Domain.Repositories.Collections.Filtering;
using Core.Container;
using StrongInject;

namespace Mobile.ViewModels.Apps.CopyApp.Copying.SelectInvestment
{
    public interface ISelectInvestmentBrokersFilter : IRepositoryItemsFilter<BrokerAccountSelectorItem>
    {
        bool MatchesTheFilter(BrokerAccountSelectorItem broker);
        event Action Changed;
    }
}
