/*
 * Declares the contract for a position's details card. It exposes whether the card is expanded,
 * the trade side, a pips text with its title, and thread-safe value source view models for the
 * formatted size and for the profit formatted with a prefix.
 */
using Core.Container;
using Core.Tools.Threading;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Trading.Positions;
using Mobile.Domain.Traders;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Chart.Context;
using Mobile.ViewModels.Chart.Services;
using Mobile.ViewModels.ValueSources.Threading;
using Core.Tools.NotifyPropertyChanged;
using System.ComponentModel;

namespace Mobile.ViewModels.Chart.Trades.Positions.EntryPrice.Details;

public interface IPositionDetailsViewModel : IViewModel, INotifyPropertyChanged, IDisposable
{
    bool IsExpanded { get; }

    TradeSide TradeSide { get; }

    string PipsWithTitle { get; }

    IThreadSafeValueSourceViewModel<string> FormattedSizeViewModel { get; }

    IThreadSafeValueSourceViewModel<string> ProfitFormattedWithPrefixViewModel { get; }
}
