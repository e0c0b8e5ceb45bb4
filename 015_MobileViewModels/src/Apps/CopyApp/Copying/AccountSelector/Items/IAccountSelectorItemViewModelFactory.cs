/*
 * Creates an account selector item view model from a domain selector item.
 */
using Mobile.Domain.Copy.Followers.CopyingManagement.StartCopying.AccountSelector;

namespace Mobile.ViewModels.Apps.CopyApp.Copying.AccountSelector.Items;

public interface IAccountSelectorItemViewModelFactory
{
    ICopyAccountSelectorItemViewModel Create(IAccountSelectorItem accountSelectorItem);
}
