/*
 * Describes the remove funds screen: the user sets Amount against AvailableToRemove, sees fees,
 * formatted equity and currency, picks an account, and runs RemoveFundsCommand. Validation, the
 * title and the analytic id come from the inherited interfaces.
 */
using Core.Binding.Core;
using Core.Tools.NotifyPropertyChanged;
using Mobile.Domain.Transactions;
using Mobile.ViewModels.Apps.CopyApp.Copying.AccountSelector;
using Mobile.ViewModels.Apps.CopyApp.RoiChart;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Commands.Async;
using Mobile.ViewModels.Services.Analytic;
using Mobile.ViewModels.Validation;
using Mobile.ViewModels.ValueSources;
using Mobile.ViewModels.ValueSources.Threading;
using System.ComponentModel;

namespace Mobile.ViewModels.Apps.CopyApp.Copying.RemoveFunds;

public interface IRemoveFundsViewModel : INavigatableViewModel, INotifyPropertyChanged, ITitleProvider, IAnalyticIdProvider, IViewModelWithValidation
{
    /// <summary>
    /// Amount is the only writable member of the screen.
    /// </summary>
    decimal Amount { get; set; }

    decimal AvailableToRemove { get; }

    string PerformanceFeeString { get; }

    string ManagementFeeString { get; }

    IThreadSafeValueSourceViewModel<string> FormattedEquityViewModel { get; }

    string AvailableToRemoveString { get; }

    /// <summary>
    /// This warning flag is a plain bool, while the stop-loss deactivation warning is a nullable
    /// thread-safe value source that can also hold no value.
    /// </summary>
    bool IsWarningMessageVisible { get; }

    IThreadSafeValueSourceViewModel<bool?> IsWarningMessageAboutDeactivatedOfStopLossVisible { get; }

    IThreadSafeValueSourceViewModel<string> CurrencyNameViewModel { get; }

    /// <summary>
    /// The digits come from an IValueSourceViewModel rather than the thread-safe variant used for
    /// the currency name.
    /// </summary>
    IValueSourceViewModel<int> CurrencyDigitsViewModel { get;}

    IStrategyProviderTitleViewModel StrategyProviderTitleViewModel { get; }

    IMobileCommand OpenPerformanceFeeTooltipCommand { get; }
    IMobileCommand OpenManagementFeeTooltipCommand { get; }

    IMobileCommand OpenWarningAboutDeactivateEquityStopLossTooltipCommand { get; }

    IMobileCommand RemoveFundsInfoTooltipCommand { get; }

    /// <summary>
    /// An async command with a busy state, so the view can show that the removal is running.
    /// </summary>
    IAsyncMobileRelayCommandWithBusy RemoveFundsCommand { get; }

    IAccountSelectorViewModel AccountSelectorViewModel { get; }

    bool IsInitialized { get; }
}
