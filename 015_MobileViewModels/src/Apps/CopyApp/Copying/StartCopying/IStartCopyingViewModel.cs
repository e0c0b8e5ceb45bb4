/*
 * Describes the start copying screen: an editable Amount shown with AssetDigits in the selected
 * account's currency next to the nullable minimum investment and available funds. Fees, warnings,
 * errors, strategy title and account selector are child view models, and commands start copying
 * and show the EULA and amount info.
 */
using Core.Binding.Core;
using Core.Tools.NotifyPropertyChanged;
using Mobile.ViewModels.Apps.CopyApp.Copying.AccountSelector;
using Mobile.ViewModels.Apps.CopyApp.RoiChart;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Services.Analytic;
using Mobile.ViewModels.Validation;
using System.ComponentModel;

namespace Mobile.ViewModels.Apps.CopyApp.Copying.StartCopying;

public interface IStartCopyingViewModel : INavigatableViewModel, INotifyPropertyChanged, ITitleProvider, IAnalyticIdProvider, IViewModelWithValidation
{
    bool IsInitialized { get; }

    decimal Amount { get; set; }

    int AssetDigits { get; }

    /// <summary>
    /// MinInvestmentInAccountCurrency and AvailableFunds are nullable, so every consumer must
    /// handle a missing value.
    /// </summary>
    decimal? MinInvestmentInAccountCurrency { get; }

    decimal? AvailableFunds { get; }

    string SelectedAccountDepositCurrency { get; }

    string StickyButtonTitle { get; }

    string AvailableFundsFormatted { get; }

    IStartCopyingFeesViewModel FeesViewModel { get; }

    IStartCopyingWarningsViewModel WarningsViewModel { get; }

    IStartCopyingErrorsViewModel ErrorsViewModel { get; }

    IStrategyProviderTitleViewModel StrategyProviderTitleViewModel { get; }

    /// <summary>
    /// Unlike the restart and remove screens, this is a plain IMobileCommand, not an async command
    /// with a busy state.
    /// </summary>
    IMobileCommand StartCopyingCommand { get; }

    IMobileCommand ShowEulaCommand { get; }

    IMobileCommand ShowAmountInfoCommand { get; }

    IAccountSelectorViewModel AccountSelectorViewModel { get; }
}
