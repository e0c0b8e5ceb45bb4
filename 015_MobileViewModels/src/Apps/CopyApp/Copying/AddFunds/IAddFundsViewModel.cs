/*
 * Add-funds page: strategy provider title, account selector, amount entry with validation,
 * available funds and equity, currency name and digits, a busy-aware async add command, a tooltip
 * command and the follower being funded.
 */
using System;
using Core.Binding.Core;
using Mobile.Domain.Copy.Followers;
using Mobile.ViewModels.Apps.CopyApp.Copying.AccountSelector;
using Mobile.ViewModels.Apps.CopyApp.RoiChart;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Commands.Async;
using Mobile.ViewModels.Validation;
using Mobile.ViewModels.ValueSources;
using Mobile.ViewModels.ValueSources.Threading;

namespace Mobile.ViewModels.Apps.CopyApp.Copying.AddFunds;

public interface IAddFundsViewModel : INavigatableViewModel, IViewModelWithValidation, IDisposable
{
    IStrategyProviderTitleViewModel StrategyProviderTitleViewModel { get; }

    IAccountSelectorViewModel AccountSelectorViewModel { get; }

    IThreadSafeValueSourceViewModel<string> CurrencyNameViewModel { get; }

    /// <summary>
    /// The only settable member; the entered amount is checked through the validation contract.
    /// </summary>
    decimal Amount { get; set; }

    IAsyncMobileRelayCommandWithBusy AddFundsCommand { get; }

    /// <summary>
    /// Available funds are given as text and as a nullable decimal, where null means no value is
    /// known.
    /// </summary>
    string AvailableFundsString { get; }

    IThreadSafeValueSourceViewModel<string> FormattedEquityViewModel { get; }

    bool IsWarningMessageVisible { get; }

    IMobileCommand OpenAmountTooltipCommand { get; }

    /// <summary>
    /// The currency digits value source supplies the number of decimal places for amounts.
    /// </summary>
    IValueSourceViewModel<int> CurrencyDigitsViewModel { get; }

    decimal? AvailableFunds { get; }

    /// <summary>
    /// Set once the page has what it needs; callers can check it before using the other values.
    /// </summary>
    bool IsInitialized { get; }
        
    IFollower Follower { get; }
}
