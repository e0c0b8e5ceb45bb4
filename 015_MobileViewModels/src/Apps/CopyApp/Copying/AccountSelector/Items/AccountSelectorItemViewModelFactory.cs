/*
 * Turns each account selector item into a row by passing only its account to the parent-row
 * delegate.
 */
using System;
using Mobile.Domain.CId.Account;
using Mobile.Domain.Copy.Followers.CopyingManagement.StartCopying.AccountSelector;

namespace Mobile.ViewModels.Apps.CopyApp.Copying.AccountSelector.Items;

/// <summary>
/// The selector lists parent accounts only, so every item becomes a parent account row.
/// </summary>
[Export(InstanceKind.SingleInstance, typeof(IAccountSelectorItemViewModelFactory))]
public sealed class AccountSelectorItemViewModelFactory : IAccountSelectorItemViewModelFactory
{
    private readonly Func<ICIdTraderAccount, IParentAccountSelectorItemViewModel> _parentAccountSelectorItemViewModelFactory;

    public AccountSelectorItemViewModelFactory(Func<ICIdTraderAccount, IParentAccountSelectorItemViewModel> parentAccountSelectorItemViewModelFactory)
    {
        _parentAccountSelectorItemViewModelFactory = parentAccountSelectorItemViewModelFactory;
    }

    /// <summary>
    /// Only Account is read from the item, and the delegate's result is returned as the row without
    /// further setup.
    /// </summary>
    public ICopyAccountSelectorItemViewModel Create(IAccountSelectorItem accountSelectorItem) =>
        _parentAccountSelectorItemViewModelFactory(accountSelectorItem.Account);
}
