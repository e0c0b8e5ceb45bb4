/*
 * Creates selector view models; with no filter given, every account is listed.
 */
using System;
using Core.Container;

namespace Mobile.ViewModels.Accounts.Selector;

public interface ILinkedAccountsSelectorViewModelFactory
{
    ILinkedAccountsSelectorViewModel Create(AccountSelectorFilterType filterType = AccountSelectorFilterType.AllAccounts);
}
