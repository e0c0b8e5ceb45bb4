/*
 * Shows one account in the copy account selector. Title, details, live flag and the confirmation
 * check are computed on every read from the account and its helpers, never cached. When the
 * account raises Updated, those four properties are re-raised and both confirmation commands
 * re-evaluate, since each is enabled only while confirmation is required. Dispose detaches that
 * handler before disposing the commands.
 */
using Core.Container;
using Core.Tools.Cancellation;
using Mobile.Domain.CId.Account;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Accounts.EmailConfirmation;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Commands.Async;
using Mobile.ViewModels.Commands.Async.Factories;
using Mobile.ViewModels.Services;

namespace Mobile.ViewModels.Apps.CopyApp.Copying.AccountSelector.Items;

/// <summary>
/// A parent account row: its title, "Live · USD · 1:500" details, and, while the account needs the
/// e-mail confirmed, the commands that ask for it.
/// </summary>
[Export(InstanceKind.Transient, typeof(IParentAccountSelectorItemViewModel))]
public sealed class ParentAccountSelectorItemViewModel : ViewModel, IParentAccountSelectorItemViewModel
{
    private readonly IAccountConfirmationRequiredCheckService _accountConfirmationRequiredCheckService;
    private readonly ICIdTraderAccountDisplayTextProvider _displayTextProvider;

    public ParentAccountSelectorItemViewModel(
        ICIdTraderAccount account,
        IAccountConfirmationRequiredCheckService accountConfirmationRequiredCheckService,
        ICIdTraderAccountDisplayTextProvider displayTextProvider,
        IConfirmationRequiredDialogService confirmationRequiredDialogService,
        IAsyncMobileRelayCommandFactory asyncMobileRelayCommandFactory)
    {
        Account = account;
        _accountConfirmationRequiredCheckService = accountConfirmationRequiredCheckService;
        _displayTextProvider = displayTextProvider;

        // The dialog is chosen on each execution from IsOAuthBroker: such accounts get the
        // application-broker dialog, others the standard select dialog.
        ConfirmationRequiredCommand = asyncMobileRelayCommandFactory.Create(
            () => Account.IsOAuthBroker
                ? confirmationRequiredDialogService.ShowForSelectForApplicationBroker(PublicCancellationToken.None)
                : confirmationRequiredDialogService.ShowForSelect(PublicCancellationToken.None),
            () => IsConfirmationRequired);
        ConfirmationRequiredForInteractWithStrategiesCommand = asyncMobileRelayCommandFactory.Create(
            () => confirmationRequiredDialogService.ShowForInteractWithStrategies(PublicCancellationToken.None),
            () => IsConfirmationRequired);

        Account.Updated += OnAccountUpdated;
    }

    public ICIdTraderAccount Account { get; }

    public string Title => _displayTextProvider.GetTitleText(Account);

    /// <summary>
    /// e.g. a demo account in EUR with leverage 100 reads 'Demo · EUR · 1:100'.
    /// </summary>
    public string Details => $"{(Account.IsLive ? MobileStrings.Live : MobileStrings.Demo)} · {Account.DepositCurrency} · 1:{Account.Leverage}";

    public bool IsLive => Account.IsLive;

    /// <summary>
    /// Depends only on whether the broker uses OAuth, so any two accounts sharing that flag give
    /// the same answer.
    /// </summary>
    public bool IsConfirmationRequired => _accountConfirmationRequiredCheckService.IsAccountConfirmationRequired(Account.IsOAuthBroker);

    public IAsyncMobileCommand ConfirmationRequiredCommand { get; }

    public IAsyncMobileCommand ConfirmationRequiredForInteractWithStrategiesCommand { get; }

    /// <summary>
    /// Without this, the row and both commands would keep showing the state from before the update.
    /// </summary>
    private void OnAccountUpdated()
    {
        RaisePropertyChanged(nameof(Title));
        RaisePropertyChanged(nameof(Details));
        RaisePropertyChanged(nameof(IsLive));
        RaisePropertyChanged(nameof(IsConfirmationRequired));
        ConfirmationRequiredCommand.RaiseCanExecuteChanged();
        ConfirmationRequiredForInteractWithStrategiesCommand.RaiseCanExecuteChanged();
    }

    public override void Dispose()
    {
        // Detached first so an update during teardown cannot raise can-execute on disposed
        // commands.
        Account.Updated -= OnAccountUpdated;
        ConfirmationRequiredCommand.Dispose();
        ConfirmationRequiredForInteractWithStrategiesCommand.Dispose();
        base.Dispose();
    }
}
