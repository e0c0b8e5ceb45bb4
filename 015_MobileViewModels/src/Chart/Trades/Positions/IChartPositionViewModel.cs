/*
 * Declares the contract for a position shown on the chart, which exposes only its long-tap
 * handler.
 */
using Core.Container;
using Mobile.Domain.Protection;
using Mobile.Domain.Trading.Positions;
using Mobile.ViewModels.Apps.TradeApp.Positions.Modify;
using Mobile.ViewModels.Chart.Context;
using Mobile.ViewModels.Chart.Trades.Positions.EntryPrice;
using Mobile.ViewModels.Chart.Trades.Positions.Protection;
using Mobile.ViewModels.Services.Navigation;
using System;

namespace Mobile.ViewModels.Chart.Trades.Positions;

public interface IChartPositionViewModel
{
    void HandleLongTap();
}
