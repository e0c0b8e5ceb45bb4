/*
 * Account selector for the copy app: a UI-thread list of account items with a settable, nullable
 * selection, broker title and details, commands for the info tooltip and for selecting an account,
 * and value sources for the selected account's deposit asset name and digits.
 */
using System;
using Core.Binding.Core;
using Core.Tools.NotifyPropertyChanged;
using Mobile.Domain.Copy.Followers;
using Mobile.Domain.Copy.Followers.CopyingManagement.StartCopying.AccountSelector;
using Mobile.Domain.Copy.StrategyProviders;
using Mobile.Domain.ValueSources;
using Mobile.ViewModels.Apps.CopyApp.Copying.AccountSelector.Items;
using Mobile.ViewModels.Instrumentation.Collections;

namespace Mobile.ViewModels.Apps.CopyApp.Copying.AccountSelector;

public interface IAccountSelectorViewModel : IViewModel, ISelectedAccountProvider, IDisposable
{
    bool IsVisible { get; }

    UIThreadCollection<ICopyAccountSelectorItemViewModel> AccountSelectorItems { get; }
    /// <summary>
    /// Nullable, so the selector can have no account chosen.
    /// </summary>
    ICopyAccountSelectorItemViewModel? SelectedAccount { get; set; }

    string BrokerTitle { get; }
    string BrokerDetails { get; }

    IMobileCommand InfoTooltipCommand { get; }
    IMobileCommand SelectAccountCommand { get; }

    /// <summary>
    /// These value sources are tied to the selected account, so consumers read asset name and
    /// digits through them rather than from an item.
    /// </summary>
    IDepositAssetNameValueSource SelectedAccountDepositAssetNameValueSource { get; }
    IDepositAssetDigitsEagerValueSource SelectedAccountDepositAssetDigitsValueSource { get; }

    /// <summary>
    /// Unlike the SelectedAccount setter, these two methods choose the account from domain data:
    /// parent account parameters or a strategy provider.
    /// </summary>
    void SetSelectedAccountByAccountParameters(ParentAccountParameters parameters);

    void SelectNotFollowedAccount(IStrategyProvider strategyProvider);
}
