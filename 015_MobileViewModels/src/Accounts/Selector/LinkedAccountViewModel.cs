/*
 * Presents one linked trading account as a checkable list item and keeps its display text, logo,
 * availability and sharing status in step with the account and the logged-in user. Each derived
 * value lives in a calculated field built in the constructor from a delegate. An event handler
 * refreshes the field when its inputs change, and the public property reads the field's Value. The
 * checked state follows the last logged-in login, and the confirmation command shows a dialog
 * while confirmation is required. The constructor subscribes to five events, and Dispose removes
 * those handlers; Dispose must run exactly once.
 */
using System;
using System.Diagnostics;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Account;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Connection;
using Mobile.Domain.CId.Account;
using Mobile.Domain.Repositories;
using Mobile.ViewModels.Accounts.EmailConfirmation;
using Mobile.ViewModels.Commands.Async;
using Mobile.ViewModels.Dialogs.Base;
using Mobile.ViewModels.Services;

namespace Mobile.ViewModels.Accounts.Selector;

/// <summary>
/// The debugger shows the login and live flag; the transient export gives each resolve a new item,
/// reachable under both interfaces.
/// </summary>
[DebuggerDisplay("LinkedAccountViewModel: {Account.TraderLogin}, IsLive={Account.IsLive}")]
[Export(InstanceKind.Transient, typeof(ILinkedAccountViewModel), typeof(ITradingAccountViewModel))]
public sealed class LinkedAccountViewModel : CheckBoxItemViewModelBase, ILinkedAccountViewModel, ITradingAccountViewModel
{
  /// <summary>
  /// Fields below are set once in the constructor; the calculated fields are refreshed by the
  /// handlers further down.
  /// </summary>
  private readonly IAccountConfirmationRequiredCheckService _accountConfirmationRequiredCheckService;
  private readonly IBrokerLogoViewModelFactory _brokerLogoViewModelFactory;
  private readonly ICalculatedField<IBrokerLogoViewModel>    _brokerLogoViewModelField;
  private readonly IBrokerShortTitleRepository _brokerShortTitleRepository;
  private readonly IBuildConfiguration                       _buildConfiguration;
  private readonly ICIdLoggedInUserService                   _cIdLoggedInUserService;
  private readonly ICIdTraderAccountDisplayTextProvider      _cIdTraderAccountDisplayTextProvider;
  private readonly ICalculatedField<bool>                    _isConfirmationRequired;
  private readonly ICalculatedField<bool>                    _isUnavailable;
  private readonly ILastLoggedInUserInformationService       _lastLoggedInUserInformationService;
  private readonly ICalculatedField<AccountSharingStatus> _sharingStatus;
  private readonly ISharingStatusDetectionService _sharingStatusDetectionService;
  private readonly ICalculatedField<string>               _shortDetailsText;
  private readonly ICalculatedField<bool>                 _temporaryUnavailable;
  private readonly ICalculatedField<string>               _titleWithBrokerName;
  /// <summary>
  /// Guards Dispose against a second call.
  /// </summary>
  private          bool                                   _isDisposed;
  /// <summary>
  /// Backing store for IsFirstInGroup; nothing in this class assigns it, only the public setter
  /// does.
  /// </summary>
  private          bool                                   _isFirstInGroup;
  
  /// <summary>
  /// Used only to report a double dispose.
  /// </summary>
  private static readonly Core.Tools.Application.Instrumentation.Log.ILogger _logger = Core.Tools.Application.Instrumentation.Log.LoggerFactory.GetClassLogger("LinkedAccountViewModel");

  public LinkedAccountViewModel(
    ICIdTraderAccount account,
    IAccountConfirmationRequiredCheckService accountConfirmationRequiredCheckService,
    IBrokerLogoViewModelFactory brokerLogoViewModelFactory,
    IBrokerShortTitleRepository brokerShortTitleRepository,
    IBuildConfiguration buildConfiguration,
    ICIdLoggedInUserService cIdLoggedInUserService,
    ICIdTraderAccountDisplayTextProvider cIdTraderAccountDisplayTextProvider,
    ILastLoggedInUserInformationService lastLoggedInUserInformationService,
    ISharingStatusDetectionService sharingStatusDetectionService,
    IConfirmationRequiredDialogService confirmationRequiredDialogService,
    Mobile.ViewModels.Commands.Async.Factories.IAsyncMobileRelayCommandFactory asyncMobileRelayCommandFactory)
  {
    // Assigned before the calculated fields and UpdateTitle run, because their delegates read
    // Account.
    Account = account;
    _accountConfirmationRequiredCheckService = accountConfirmationRequiredCheckService;
    _brokerLogoViewModelFactory = brokerLogoViewModelFactory;
    _brokerShortTitleRepository = brokerShortTitleRepository;
    _buildConfiguration = buildConfiguration;
    _cIdLoggedInUserService = cIdLoggedInUserService;
    _cIdTraderAccountDisplayTextProvider = cIdTraderAccountDisplayTextProvider;
    _lastLoggedInUserInformationService = lastLoggedInUserInformationService;
    _sharingStatusDetectionService = sharingStatusDetectionService;
    // IconType is always Default here, and IsSwapFree is copied once, so OnAccountUpdated does not
    // change either of them.
    IconType = LinkedAccountIconType.Default;
    IsSwapFree = account.IsSwapFree;

    _brokerLogoViewModelField = this.CreateCalculatedField(nameof(BrokerLogoViewModel), GetBrokerLogo);
    _isConfirmationRequired = this.CreateCalculatedField(nameof(IsConfirmationRequired), CanExecuteConfirmationRequiredCommand);
    // An account the server marks temporarily unavailable, or one that needs the e-mail confirmed first,
    // cannot be picked.
    _isUnavailable = this.CreateCalculatedField(nameof(IsUnavailable), () => Account.TemporaryUnavailable || CanExecuteConfirmationRequiredCommand());
    _temporaryUnavailable = this.CreateCalculatedField(nameof(TemporaryUnavailable), () => Account.TemporaryUnavailable);
    _shortDetailsText = this.CreateCalculatedField(nameof(ShortDetailsText), CalculateShortDetailsText);
    _titleWithBrokerName = this.CreateCalculatedField(nameof(TitleWithBrokerName), CalculateTitleWithBrokerName);
    // Besides recomputing the status, this field is given a callback that raises
    // SharingStatusChanged.
    _sharingStatus = this.CreateCalculatedField(nameof(AccountSharingStatus), CalculateSharingStatus, () => SharingStatusChanged?.Invoke());

    // OAuth broker accounts confirm through their broker's variant of the request.
    ConfirmationRequiredCommand = asyncMobileRelayCommandFactory.Create(
      () => Account.IsOAuthBroker
        ? confirmationRequiredDialogService.ShowForSelectForApplicationBroker(PublicCancellationToken.None)
        : confirmationRequiredDialogService.ShowForSelect(PublicCancellationToken.None),
      CanExecuteConfirmationRequiredCommand);

    // Title and checked state are set once up front so the item is correct before any event fires.
    UpdateTitle();
    UpdateIsChecked();

    // Each handler added here is removed in Dispose; otherwise the account and services would keep
    // this item reachable and keep calling it.
    Account.Updated += OnAccountUpdated;
    _brokerShortTitleRepository.IsReadyChanged += OnBrokerShortTitleRepositoryIsReadyEvent;
    _lastLoggedInUserInformationService.LoginChanged += UpdateIsChecked;
    _cIdLoggedInUserService.ProfileUpdated += OnProfileUpdated;
    _cIdLoggedInUserService.LoggedIn += OnLoggedIn;
  }

  public IBrokerLogoViewModel BrokerLogoViewModel => _brokerLogoViewModelField.Value;
  public bool TemporaryUnavailable => _temporaryUnavailable.Value;
  public bool IsUnavailable => _isUnavailable.Value;
  public bool IsConfirmationRequired => _isConfirmationRequired.Value;
  public IAsyncMobileCommand ConfirmationRequiredCommand { get; }
  public string TitleWithBrokerName => _titleWithBrokerName.Value;
  public ICIdTraderAccount Account { get; }

  /// <summary>
  /// Returns the same Account instance; no thread switch happens here.
  /// </summary>
  public ICIdTraderAccount CIdTraderAccountInMainThread => Account;
  /// <summary>
  /// True when the account has a non-empty name, as judged by HasChars.
  /// </summary>
  public bool HasName => Account.AccountName.HasChars();
  public LinkedAccountIconType IconType { get; }
  public bool IsSwapFree { get; }
  public string ShortDetailsText => _shortDetailsText.Value;
  public AccountSharingStatus AccountSharingStatus => _sharingStatus.Value;
  public bool IsFirstInGroup
  {
    get => _isFirstInGroup;
    set => SetProperty(ref _isFirstInGroup, value);
  }

  public event Action SharingStatusChanged;

  private void OnLoggedIn(CIdLoggedInEventArgs obj)
  {
    RefreshUnavailability();
  }

  /// <summary>
  /// A login or profile change can change whether confirmation is required, so both dependent
  /// fields and the command's CanExecute are refreshed. TemporaryUnavailable is left alone because
  /// it reads only the account.
  /// </summary>
  private void RefreshUnavailability()
  {
    _isUnavailable.Refresh();
    _isConfirmationRequired.Refresh();
    ConfirmationRequiredCommand.RaiseCanExecuteChanged();
  }

  private IBrokerLogoViewModel GetBrokerLogo()
  {
    // In IsElronexBroker builds the second argument is false.
    return _brokerLogoViewModelFactory.Create(Account, ! _buildConfiguration.IsElronexBroker);
  }

  /// <summary>
  /// When the short-title repository's readiness changes, the broker part of TitleWithBrokerName
  /// may change, so only that field is recomputed.
  /// </summary>
  private void OnBrokerShortTitleRepositoryIsReadyEvent()
  {
    _titleWithBrokerName.Refresh();
  }

  private string CalculateTitleWithBrokerName()
  {
    var accountTitleText = _cIdTraderAccountDisplayTextProvider.GetTitleText(Account);

    // Outside IsElronexBroker builds the broker name is prepended, for example "Broker - Account
    // title". In those builds only the account title is shown.
    if (!_buildConfiguration.IsElronexBroker)
    {
      return GetBrokerTitle() + " - " + accountTitleText;
    }
    
    return accountTitleText;
  }

  private string GetBrokerTitle()
  {
    // Looks up the short title by broker name and falls back to the account's own BrokerTitle when
    // the repository returns null.
    return _brokerShortTitleRepository.GetTitle(Account.BrokerName) ?? Account.BrokerTitle;
  }
  
  /// <summary>
  /// Live or demo, then the deposit currency and leverage, for example "Live · USD · 1:500".
  /// </summary>
  private string CalculateShortDetailsText()
  {
    var environment = Account.IsLive ? Mobile.LocalizedStrings.MobileStrings.Live : Mobile.LocalizedStrings.MobileStrings.Demo;
    return $"{environment} · {Account.DepositCurrency} · 1:{Account.Leverage}";
  }

  private AccountSharingStatus CalculateSharingStatus()
  {
    return _sharingStatusDetectionService.GetStatus(Account);
  }

  private void UpdateTitle()
  {
    // Sets the plain account title from the display-text provider, without the broker prefix.
    Title = _cIdTraderAccountDisplayTextProvider.GetTitleText(Account);
  }

  private void UpdateIsChecked()
  {
    // Checked only when this account's TraderLogin equals the last logged-in login, and rechecked
    // whenever that login changes.
    IsChecked = _lastLoggedInUserInformationService.Login == Account.TraderLogin;
  }

  /// <summary>
  /// Any account change can affect every derived value, so all fields are refreshed and the
  /// command's CanExecute is raised again.
  /// </summary>
  private void OnAccountUpdated()
  {
    UpdateTitle();
    _shortDetailsText.Refresh();
    _sharingStatus.Refresh();
    _titleWithBrokerName.Refresh();
    _temporaryUnavailable.Refresh();
    _isUnavailable.Refresh();
    _brokerLogoViewModelField.Refresh();
    _isConfirmationRequired.Refresh();
    ConfirmationRequiredCommand.RaiseCanExecuteChanged();
  }

  private void OnProfileUpdated()
  {
    RefreshUnavailability();
  }

  private bool CanExecuteConfirmationRequiredCommand()
  {
    // Whether confirmation is required depends on the service state and on whether this account is
    // an OAuth broker account.
    return _accountConfirmationRequiredCheckService.IsAccountConfirmationRequired(Account.IsOAuthBroker);
  }

  public override void Dispose()
  {
    // A second call logs a dev error and stops here, so handlers are not removed twice and the
    // logo and command are not disposed twice.
    if (_isDisposed)
    {
      _logger.DevError("Double dispose is prohibited for LinkedAccountViewModel");
      return;
    }

    _isDisposed = true;
    
    Account.Updated -= OnAccountUpdated;
    _brokerShortTitleRepository.IsReadyChanged -= OnBrokerShortTitleRepositoryIsReadyEvent;
    _lastLoggedInUserInformationService.LoginChanged -= UpdateIsChecked;
    _cIdLoggedInUserService.ProfileUpdated -= OnProfileUpdated;
    _cIdLoggedInUserService.LoggedIn -= OnLoggedIn;
   
    // The logo view model and the command belong to this item, so they are disposed before
    // base.Dispose.
    BrokerLogoViewModel.Dispose();
    ConfirmationRequiredCommand.Dispose();
    base.Dispose();
  }
}
