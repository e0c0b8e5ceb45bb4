using System;
using Core.Container;
using Mobile.Domain.Account;
using Mobile.Domain.CId.Account;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Commands.Async;
using Mobile.ViewModels.Dialogs.Base;

namespace Mobile.ViewModels.Accounts.Selector;

/// <summary>
/// The selector's entry while no linked account is available: it asks to select an account, has no
/// account, logo or details, and cannot be picked or confirmed.
/// </summary>
[Export(InstanceKind.Transient, typeof(IDummyLinkedAccountViewModel))]
public sealed class DummyLinkedAccountViewModel : CheckBoxItemViewModelBase, IDummyLinkedAccountViewModel
{
  private readonly AsyncMobileRelayCommand _confirmationRequiredCommand;

  public DummyLinkedAccountViewModel()
  {
    Title = MobileStrings.SelectAccount;
    _confirmationRequiredCommand = new AsyncMobileRelayCommand(() => Task.CompletedTask, () => false);
  }

  public IBrokerLogoViewModel BrokerLogoViewModel { get; } = new BrokerLogoViewModel(null!, false);
  public bool TemporaryUnavailable => false;
  public bool IsUnavailable => true;
  public bool IsConfirmationRequired => false;
  public IAsyncMobileCommand ConfirmationRequiredCommand => _confirmationRequiredCommand;
  public string TitleWithBrokerName => Title;
  public ICIdTraderAccount Account => null!;
  public bool HasName => false;
  public LinkedAccountIconType IconType => LinkedAccountIconType.Default;
  public bool IsSwapFree => false;
  public string ShortDetailsText => string.Empty;
  public AccountSharingStatus AccountSharingStatus => AccountSharingStatus.Unshared;
  public bool IsFirstInGroup { get; set; }

  // Nothing about the placeholder ever changes its sharing status.
  public event Action SharingStatusChanged { add { } remove { } }

  public override void Dispose()
  {
    BrokerLogoViewModel.Dispose();
    _confirmationRequiredCommand.Dispose();
    base.Dispose();
  }
}
