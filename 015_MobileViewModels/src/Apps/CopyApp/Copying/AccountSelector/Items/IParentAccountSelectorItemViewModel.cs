/*
 * Parent account entry in the selector, adding details text, a live flag, whether confirmation is
 * required, and two async confirmation commands.
 */
using Mobile.ViewModels.Commands.Async;

namespace Mobile.ViewModels.Apps.CopyApp.Copying.AccountSelector.Items;

public interface IParentAccountSelectorItemViewModel : ICopyAccountSelectorItemViewModel
{
    string Details { get; }

    bool IsLive { get; }

    bool IsConfirmationRequired { get; }

    /// <summary>
    /// One confirmation command is general, the other is for interacting with strategies.
    /// </summary>
    IAsyncMobileCommand ConfirmationRequiredCommand { get; }
    IAsyncMobileCommand ConfirmationRequiredForInteractWithStrategiesCommand { get; }
}
