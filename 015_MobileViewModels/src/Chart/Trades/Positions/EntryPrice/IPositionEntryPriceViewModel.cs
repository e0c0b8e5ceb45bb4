/*
 * Declares the contract for a position's entry price line on the chart. It exposes the price,
 * side, details view model, colors, panel context and an optional time in UTC.
 */
using System;
using Core.Tools.NotifyPropertyChanged;
using Core.Tools.Threading;
using Core.Tools.Threading.Asserts;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Trade.Calculations;
using Mobile.Domain.Traders;
using Mobile.Domain.Trading.Positions;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Chart.Colors;
using Mobile.ViewModels.Chart.Context;
using Mobile.ViewModels.Chart.Trades.Positions.EntryPrice.Details;

namespace Mobile.ViewModels.Chart.Trades.Positions.EntryPrice;

public interface IPositionEntryPriceViewModel : IViewModel, IDisposable
{
    double Price { get; }
    TradeSide TradeSide { get; }
    IPositionDetailsViewModel PositionDetails { get; }
    IChartColorsForUIThreadViewModel ColorsViewModel { get; }
    IPanelContext PanelContext { get; }
    DateTime? TimeInUtc { get; }
}
