/*
 * Declares one row of the positions list. It holds display strings for size, profit, side and
 * symbol, thread-safe value sources for entry time and symbol status, and asynchronous close,
 * double and reverse commands.
 */
using System;
using Core.Binding.Core;
using Core.Container;
using Core.Tools.NotifyPropertyChanged;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Assets.DepositAsset;
using Mobile.Domain.Symbols.SymbolStatus.Factories;
using Mobile.Domain.Trading.Parameters;
using Mobile.Domain.Trading.Positions;
using Mobile.Domain.Traders;
using Mobile.ViewModels.Apps.TradeApp.Positions.Modify;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Chart.Tablet;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Commands.Async;
using Mobile.ViewModels.Commands.Navigation;
using Mobile.ViewModels.Commands.Positions;
using Mobile.ViewModels.Instrumentation.Formatting;
using Mobile.ViewModels.Services.Navigation;
using Mobile.ViewModels.ValueSources;
using Mobile.ViewModels.ValueSources.Threading;
using System.ComponentModel;

namespace Mobile.ViewModels.Apps.TradeApp.Positions
{
    public interface IPositionViewModel : INotifyPropertyChanged, IDisposable
    {
        IThreadSafeValueSourceViewModel<string> FormattedSize { get; }
        ProfitSign NetProfitSign { get; }
        TradeSide Side { get; }
        string NetProfit { get; }
        string SymbolName { get; }
        /// <summary>
        /// Holds a nullable time; the aggregated group sorts its rows by this value, newest first,
        /// with missing times last.
        /// </summary>
        IThreadSafeValueSourceViewModel<DateTime?> EntryTime { get; }
        IThreadSafeValueSourceViewModel<Mobile.Domain.Symbols.SymbolStatus.ISymbolStatus> SymbolStatus { get; }
        decimal Price { get; }
        /// <summary>
        /// The aggregated group pairs rows with source positions by reference equality on this
        /// property, so it must return the very instance the row was created from.
        /// </summary>
        IPosition Position { get; }
        IAsyncMobileCommand CloseSingleTapCommand { get; }
        IAsyncMobileCommand CloseDoubleTapCommand { get; }
        IAsyncMobileCommand DoubleCommand { get; }
        IAsyncMobileCommand ReverseCommand { get; }
        IMobileCommand ShowPositionDetailsCommand { get; }
        IMobileCommand SelectCommand { get; }
        bool IsSelected { get; }
    }
}
