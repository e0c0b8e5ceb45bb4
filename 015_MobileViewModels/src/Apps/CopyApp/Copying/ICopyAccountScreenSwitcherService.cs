/*
 * Decides for a provider, account, current page and action menu location whether to switch
 * screens, returning a flag.
 */
using Mobile.Domain.CId.Account;
using Mobile.Domain.Copy.StrategyProviders;
using Mobile.ViewModels.Base;

namespace Mobile.ViewModels.Apps.CopyApp.Copying;

public interface ICopyAccountScreenSwitcherService
{
    bool SwitchScreenIfNeeded(
        IStrategyProvider provider,
        ICIdTraderAccount account,
        INavigatableViewModel currentViewModel,
        ActionMenuLocation actionMenuLocation);
}
