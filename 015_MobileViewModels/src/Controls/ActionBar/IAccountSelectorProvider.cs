/*
 * Exposes the linked-accounts selector view model to the component that hosts it.
 */
using Mobile.ViewModels.Accounts.Selector;

namespace Mobile.ViewModels.Controls.ActionBar;

public interface IAccountSelectorProvider
{
    ILinkedAccountsSelectorViewModel LinkedAccountsSelectorViewModel { get; }
}
