/*
 * Represents one follower account row in the investment selection dialog, and resolves the
 * dialog's shared task with that follower when the row is clicked. At construction it finds the
 * copy account that is the parent of this follower and wraps it in an item view model for display.
 * It also builds a caption from the follower's trader login.
 */
using System;
using System.Linq;
using Core.Binding.Core;
using Core.Container;
using Mobile.Domain.CId.Account;
using Mobile.Domain.Copy.Followers;
using Mobile.Domain.Copy.Followers.Account;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Apps.CopyApp.Copying.AccountSelector.Items;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Commands;

namespace Mobile.ViewModels.Apps.CopyApp.Copying.SelectInvestment;

[Export(InstanceKind.ViewModel, typeof(ISelectInvestmentAccountViewModel))]
public sealed class SelectInvestmentAccountViewModel : ViewModel, ISelectInvestmentAccountViewModel
{
    private readonly IFollower _follower;
    private readonly ISelectInvestmentContext _selectInvestmentContext;

    public SelectInvestmentAccountViewModel(IFollower follower, ISelectInvestmentContext selectInvestmentContext,
        ICopyAccountsRepository copyAccountsRepository, [Model] IParentAccountCheckingService parentAccountCheckingService,
        Func<ICIdTraderAccount, IParentAccountSelectorItemViewModel> parentAccountSelectorItemViewModelFactory, IMobileRelayCommandFactory mobileRelayCommandFactory)
    {
        _follower = follower;
        _selectInvestmentContext = selectInvestmentContext;
        // First throws InvalidOperationException if no account in the repository is a parent of
        // this follower, so the row can't be built without one.
        var copyAccount = copyAccountsRepository.Accounts.First(a => parentAccountCheckingService.CheckIfAccountIsParentForFollower(a, follower));
        AccountViewModel = parentAccountSelectorItemViewModelFactory(copyAccount);
        // The label is the localized caption, a dash, then the login; for example, a login of
        // 12345 gives the caption followed by " - 12345".
        CopyTradingAccountText = $"{MobileStrings.CopyTradingAccount} - {follower.TraderLogin}";

        ClickCommand = mobileRelayCommandFactory.Create(Click);
    }

    public IParentAccountSelectorItemViewModel AccountViewModel { get; }

    public string CopyTradingAccountText { get; }

    public IMobileCommand ClickCommand { get; }

    private void Click()
    {
        // Completes the task the dialog's caller awaits. TaskCompletionSource.TrySetResult does nothing if
        // the task has already completed or been cancelled.
        _selectInvestmentContext.TaskCompletionSource?.TrySetResult(_follower);
    }

    /// <summary>
    /// Disposes the child item view model and the command that this row created, then runs the base
    /// cleanup.
    /// </summary>
    public override void Dispose()
    {
        AccountViewModel.Dispose();
        ClickCommand.Dispose();

        base.Dispose();
    }
}
