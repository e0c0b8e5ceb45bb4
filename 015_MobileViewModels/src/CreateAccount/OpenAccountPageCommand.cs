/*
 * Command that opens a dialog listing "open demo account" and/or "open live account". Each entry
 * is backed by an inner command that shows the matching page. An entry is offered only when no
 * trading account is being created, its page service is ready, and that kind of account is
 * allowed. The outer command can run when either entry is available. Readiness changes on either
 * service, and invalidation of the creating-account flag, re-raise CanExecuteChanged on all three
 * commands. Dispose detaches those handlers and disposes both inner commands.
 */
using System.Collections.Generic;
using Core.Binding.Core;
using Core.Container;
using Mobile.Domain.Application.Ready;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Accounts.ValueSources;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Commands.CommandViewModel;
using Mobile.ViewModels.CreateAccount.Demo;
using Mobile.ViewModels.CreateAccount.Live;
using Mobile.ViewModels.Services.Dialogs;

namespace Mobile.ViewModels.CreateAccount
{
  [Export(InstanceKind.SingleInstance, typeof(IOpenAccountPageCommand))]
  public class OpenAccountPageCommand : MobileCommandBase, IOpenAccountPageCommand
  {
    private readonly ICommandViewModelFactory _commandViewModelFactory;

    private readonly IMobileCommand _createDemoAccountCommand;
    private readonly IMobileCommand _createLiveAccountCommand;
    private readonly IDialogService _dialogService;
    private readonly IIsCreatingAnyTradingAccountValueSource _isCreatingAnyTradingAccountValueSource;
    private readonly IOpenDemoAccountPageService _openDemoAccountPageService;
    private readonly IOpenLiveAccountPageService _openLiveAccountPageService;

    public OpenAccountPageCommand(IIsCreatingAnyTradingAccountValueSource isCreatingAnyTradingAccountValueSource,
                                  IOpenDemoAccountPageService openDemoAccountPageService,
                                  IOpenLiveAccountPageService openLiveAccountPageService,
                                  IDialogService dialogService,
                                  ICommandViewModelFactory commandViewModelFactory,
                                  IMobileRelayCommandFactory mobileRelayCommandFactory)
                                  : base(true, false)
    {
      _isCreatingAnyTradingAccountValueSource = isCreatingAnyTradingAccountValueSource;
      _openDemoAccountPageService = openDemoAccountPageService;
      _openLiveAccountPageService = openLiveAccountPageService;
      _dialogService = dialogService;
      _commandViewModelFactory = commandViewModelFactory;

      // Each inner command uses the same predicate that ExecuteForMainThread uses to decide which
      // entries to list.
      _createDemoAccountCommand = mobileRelayCommandFactory.Create(() => { _openDemoAccountPageService.ShowOpenDemoAccountPage(); }, CanCreateDemoAccount, true);

      _createLiveAccountCommand = mobileRelayCommandFactory.Create(() => { _openLiveAccountPageService.ShowOpenLiveAccountPage(); }, CanCreateLiveAccount, true);

      // The method group is wrapped in a named handler here, while the two IsReadyChanged events
      // subscribe RaiseAllCanExecuteChanged directly; Dispose removes each handler the same way it
      // was added.
      _isCreatingAnyTradingAccountValueSource.Invalidated += IsCreatingAnyTradingAccountValueSourceOnInvalidated;
      _openDemoAccountPageService.IsReadyChanged += RaiseAllCanExecuteChanged;
      _openLiveAccountPageService.IsReadyChanged += RaiseAllCanExecuteChanged;
    }

    private void IsCreatingAnyTradingAccountValueSourceOnInvalidated()
    {
      RaiseAllCanExecuteChanged();
    }

    /// <summary>
    /// All three commands depend on the same flags, so each change re-raises them together, inner
    /// commands first.
    /// </summary>
    private void RaiseAllCanExecuteChanged()
    {
      _createLiveAccountCommand.RaiseCanExecuteChanged();
      _createDemoAccountCommand.RaiseCanExecuteChanged();
      RaiseCanExecuteChanged();
    }

    /// <summary>
    /// Example: demo ready and allowed but live not allowed gives true, and the dialog then lists
    /// only the demo entry.
    /// </summary>
    protected override bool CanExecuteForMainThread()
    {
      return CanCreateDemoAccount() || CanCreateLiveAccount();
    }

    private bool CanCreateLiveAccount()
    {
      return !_isCreatingAnyTradingAccountValueSource.Value && _openLiveAccountPageService.IsReady && _openLiveAccountPageService.IsLiveAccountCreationAllowed;
    }

    private bool CanCreateDemoAccount()
    {
      return !_isCreatingAnyTradingAccountValueSource.Value && _openDemoAccountPageService.IsReady && _openDemoAccountPageService.IsDemoAccountCreationAllowed;
    }

    /// <summary>
    /// Being async void, this returns to its caller at the await, and nothing runs after the dialog
    /// finishes.
    /// </summary>
    protected override async void ExecuteForMainThread()
    {
      var actions = new List<ICommandViewModel>();

      // Conditions are read again here rather than cached, so the list reflects the state at
      // execution time. If both are false, the dialog opens with no actions.
      if (CanCreateDemoAccount())
        actions.Add(_commandViewModelFactory.Create(MobileStrings.OpenDemoAccount, _createDemoAccountCommand));

      if (CanCreateLiveAccount())
        actions.Add(_commandViewModelFactory.Create(MobileStrings.OpenLiveAccount, _createLiveAccountCommand));

      // The third argument is a fixed identifier string passed to the dialog service.
      await _dialogService.ShowActionsDialogAsync(MobileStrings.CreateAccount, actions.ToArray(), "CreateAccountActionDialog");
    }

    public override void Dispose()
    {
      // Handlers are detached before the inner commands are disposed, so no later event raises
      // CanExecuteChanged on a disposed command.
      _isCreatingAnyTradingAccountValueSource.Invalidated -= IsCreatingAnyTradingAccountValueSourceOnInvalidated;
      _openDemoAccountPageService.IsReadyChanged -= RaiseAllCanExecuteChanged;
      _openLiveAccountPageService.IsReadyChanged -= RaiseAllCanExecuteChanged;
      _createLiveAccountCommand.Dispose();
      _createDemoAccountCommand.Dispose();
      base.Dispose();
    }
  }
}
