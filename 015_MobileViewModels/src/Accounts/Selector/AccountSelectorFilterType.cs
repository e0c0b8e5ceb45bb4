/*
 * The accounts an account selector may list: all of them, or live ones only.
 */
namespace Mobile.ViewModels.Accounts.Selector;

public enum AccountSelectorFilterType
{
    AllAccounts,
    Live
}
