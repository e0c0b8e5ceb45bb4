/*
 * One row of the copy deals history: the deal itself, its symbol, side, formatted size, net P/L,
 * opening and closing times, and a command that shows its details. Size and both times come as
 * thread-safe value sources. The net P/L is a plain nullable decimal with its own formatted text.
 */
using System;
using System.ComponentModel;

namespace Mobile.ViewModels.Apps.CopyApp.DealsHistory
{
    using System;
    using Core.Binding.Core;
    using Domain.Copy.StrategyProviders.History;
    using Domain.Symbols;
    using Instrumentation.Formatting;
    using Commands.Navigation;
    using LocalizedStrings;
    using Base;
    using Domain.Traders;
    using Mobile.ViewModels.ValueSources;
    using Mobile.ViewModels.ValueSources.Threading;

    public interface ICopyDealViewModel : INotifyPropertyChanged, IDisposable
    {
        ICopyDeal Deal { get; }
        string SymbolName { get; }
        TradeSide Side { get; }
        IThreadSafeValueSourceViewModel<string> FormattedSize { get; }
        decimal? NetPL { get; }
        string NetPLFormatted { get; }
        IThreadSafeValueSourceViewModel<DateTime?> OpeningTime { get; }
        IThreadSafeValueSourceViewModel<DateTime?> ClosingTime { get; }
        IMobileCommand ShowDetailsCommand { get; }
    }
}
