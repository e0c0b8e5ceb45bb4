/*
 * Describes the set equity stop-loss screen: the user edits EquityLevel within an optional minimum
 * and maximum and applies it through an async command with a busy state, while currency name and
 * digits format the value.
 */
using Core.Binding.Core;
using Core.Tools.NotifyPropertyChanged;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Commands.Async;
using Mobile.ViewModels.Services.Analytic;
using Mobile.ViewModels.Validation;
using Mobile.ViewModels.ValueSources;
using Mobile.ViewModels.ValueSources.Threading;
using System.ComponentModel;

namespace Mobile.ViewModels.Apps.CopyApp.Copying.SetEquityStopLoss;

public interface ISetEquityStopLossViewModel : INavigatableViewModel, INotifyPropertyChanged, ITitleProvider, IAnalyticIdProvider, IViewModelWithValidation
{
    decimal EquityLevel { get; set; }

    /// <summary>
    /// Both bounds are nullable, so a missing limit must be handled.
    /// </summary>
    decimal? MinEquityStopLoss { get; }

    decimal? MaxEquityStopLoss { get; }

    IAsyncMobileRelayCommandWithBusy ApplyCommand { get; }

    IThreadSafeValueSourceViewModel<string> CurrencyNameViewModel { get; }

    IValueSourceViewModel<int> CurrencyDigitsViewModel { get; }
}
