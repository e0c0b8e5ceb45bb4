/*
 * Creates an account selector limited to trader accounts that pass the given repository filter.
 */
using Mobile.Domain.CId.Account;
using Mobile.Domain.Repositories.Collections.Filtering;

namespace Mobile.ViewModels.Apps.CopyApp.Copying.AccountSelector;

public interface IAccountSelectorViewModelFactory
{
    IAccountSelectorViewModel Create(IRepositoryItemsFilter<ICIdTraderAccount> itemsFilter);
}
