/*
 * Creates main panel view models from the chart context, the main-thread indicator service and the
 * viewport controller each new panel works with.
 */
using Mobile.ViewModels.Chart.Crosshair;
using Mobile.ViewModels.Chart.Crosshair.Tool;
using Mobile.ViewModels.Chart.Crosshair.Tool.Formatter;
using Mobile.ViewModels.Chart.FullScreenChart;
using Mobile.ViewModels.Chart.Options;
using Mobile.ViewModels.Chart.Panels.Indicators;
using Mobile.ViewModels.Chart.Panels.Indicators.Ichimoku;
using Mobile.ViewModels.Chart.Panels.ScalePrecision;
using Mobile.ViewModels.Chart.Panels.Title;
using Mobile.ViewModels.Chart.Services;
using Mobile.ViewModels.Chart.Targets.Bbsp;
using Mobile.ViewModels.Chart.Targets.TradingCentral;
using Mobile.AlgoModel.DataManager;
using Mobile.Domain.Application.Configuration;
using StrongInject;
using Core.Container;
using Core.Tools.Threading.Dispatcher;
using Mobile.ViewModels.Chart.Panels.SpotPrices;
using Mobile.ViewModels.Chart.Trades;
using Core.Tools.Threading.Asserts;
using System;
using Mobile.ViewModels.Chart.Context;
using Mobile.ViewModels.Chart.Context.ViewPort;
using Mobile.AlgoModel.Indicators.Settings;

namespace Mobile.ViewModels.Chart.Panels;

public interface IMainPanelViewModelFactory
{
    /// <summary>
    /// Takes no indicator group, unlike the indicator panel factory; otherwise both kinds of panel
    /// are built from the same three chart-level objects.
    /// </summary>
    IMainPanelViewModel Create(IChartContext chartContext, IMainThreadIndicatorService mainThreadIndicatorService, IViewPortController viewPortController);
}
