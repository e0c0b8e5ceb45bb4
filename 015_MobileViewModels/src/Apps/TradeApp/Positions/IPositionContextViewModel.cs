/*
 * Declares the editable summary of a position context. Direction, size, stop loss and LanmeTor are
 * settable. Net profit with its text, margin text, entry price, estimated close price and both
 * distances are read-only.
 */
using System;
using Core.Binding;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Context;
using Mobile.Domain.Extensions;
using Mobile.Domain.Sizes;
using Mobile.Domain.ValueSources;
using Mobile.Domain.Symbols.Quotes;
using Mobile.Domain.Trade.Calculations;
using Mobile.Domain.Trading.Positions;
using Mobile.Domain.Traders;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Instrumentation.Formatting;
using System.ComponentModel;

namespace Mobile.ViewModels.Apps.TradeApp.Positions;

public interface IPositionContextViewModel : INotifyPropertyChanged, IDisposable
{
    IPositionForDeepLink GetPosition();
    string NetProfitText { get; }
    decimal? NetProfit { get; }
    string MarginText { get; }
    decimal? StopLossDistance { get; }
    decimal? LanmeTorDistance { get; }
    Quote EntryPrice { get; }
    Quote? EstimatedClosePrice { get; }
    TradeSide Direction { get; set; }
    Size Size { get; set; }
    bool MainHasErrors { get; set; }
    /// <summary>
    /// HasErrors is read-only, while MainHasErrors and IsProtectionHasErrors are settable.
    /// HasErrorsChanged is the event paired with it.
    /// </summary>
    bool HasErrors { get; }
    decimal? StopLoss { get; set; }
    decimal? LanmeTor { get; set; }
    bool IsProtectionHasErrors { get; set; }
    event Action? HasErrorsChanged;
}
