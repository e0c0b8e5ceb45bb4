/*
 * Creates both levels of follower grouping: a broker group view model from a broker account
 * selector item, and an expandable parent-account group from a trader account.
 */
using Mobile.Domain.CId.Account;
using Mobile.Domain.Copy.Followers;
using Mobile.Domain.Copy.Followers.CopyingManagement.StartCopying.AccountSelector;
using System.Diagnostics.CodeAnalysis;

namespace Mobile.ViewModels.Apps.CopyApp.Copying.Grouping;

[SuppressMessage("ReSharper", "UnusedTypeParameter")]
public interface IFollowerGroupsViewModelsFactory
{
    IBrokerViewModel CreateBrokerViewModel(BrokerAccountSelectorItem accountSelectorItem);

    IExpandableParentAccountViewModel CreateExpandableParentAccountViewModel(ICIdTraderAccount account);
}
