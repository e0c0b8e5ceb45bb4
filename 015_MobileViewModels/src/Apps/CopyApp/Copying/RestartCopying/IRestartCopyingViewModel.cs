/*
 * Describes the restart copying screen, where the user enters an Amount in the selected account's
 * currency and runs RestartCopyingCommand. Child view models cover the strategy title, account
 * selector, warnings, errors and fees, and available funds are exposed both as a nullable number
 * and as a formatted string.
 */
using Core.Binding.Core;
using Core.Tools.NotifyPropertyChanged;
using Mobile.ViewModels.Apps.CopyApp.Copying.AccountSelector;
using Mobile.ViewModels.Apps.CopyApp.Copying.StartCopying;
using Mobile.ViewModels.Apps.CopyApp.RoiChart;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Commands.Async;
using Mobile.ViewModels.Services.Analytic;
using Mobile.ViewModels.Validation;
using Mobile.ViewModels.ValueSources;
using Mobile.ViewModels.ValueSources.Threading;
using System.ComponentModel;

namespace Mobile.ViewModels.Apps.CopyApp.Copying.RestartCopying;

public interface IRestartCopyingViewModel : INavigatableViewModel, INotifyPropertyChanged, ITitleProvider, IAnalyticIdProvider, IViewModelWithValidation
{
    IStrategyProviderTitleViewModel StrategyProviderTitleViewModel { get; }

    IAccountSelectorViewModel AccountSelectorViewModel { get; }

    IThreadSafeValueSourceViewModel<string> CurrencyNameViewModel { get; }

    decimal Amount { get; set; }

    IAsyncMobileRelayCommandWithBusy RestartCopyingCommand { get; }

    string AvailableFundsString { get; }

    IThreadSafeValueSourceViewModel<string> FormattedEquityViewModel { get; }

    IMobileCommand OpenAmountTooltipCommand { get; }

    IValueSourceViewModel<int> CurrencyDigitsViewModel { get; }

    /// <summary>
    /// Like MinInvestmentInAccountCurrency, this is nullable, so consumers must handle a missing
    /// value.
    /// </summary>
    decimal? AvailableFunds { get; }

    bool IsInitialized { get; }

    IRestartCopyingWarningsViewModel WarningsViewModel { get; }

    /// <summary>
    /// The errors view model is the type shared with start copying, while warnings use a type
    /// specific to restarting.
    /// </summary>
    IStartCopyingErrorsViewModel ErrorsViewModel { get; }

    decimal? MinInvestmentInAccountCurrency { get; }

    IStartCopyingFeesViewModel FeesViewModel { get; }
}
