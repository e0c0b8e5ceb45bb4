/*
 * Contract of the chart's main panel: everything a general panel offers plus the price
 * scrollables, two target view models, the view model for scrolling back to the default position
 * and the symbol selector. Only the main panel also accepts a call that returns to the default
 * position and fits the scale in one go.
 */
using System;
using System.Linq;
using System.Reactive.Linq;
using Core.Tools.Performance;
using Core.Tools.Threading.Dispatcher;
using Mobile.AlgoModel.DataManager;
using Mobile.AlgoModel.Indicators.Settings;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.ChartFrames;
using Mobile.Domain.Extensions;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.Quotes;
using Mobile.ViewModels.Chart.Context;
using Mobile.ViewModels.Chart.Context.ViewPort;
using Mobile.ViewModels.Chart.Crosshair;
using Mobile.ViewModels.Chart.Crosshair.Tool;
using Mobile.ViewModels.Chart.Crosshair.Tool.Formatter;
using Mobile.ViewModels.Chart.FullScreenChart;
using Mobile.ViewModels.Chart.Options;
using Mobile.ViewModels.Chart.Panels.Indicators;
using Mobile.ViewModels.Chart.Panels.Indicators.Ichimoku;
using Mobile.ViewModels.Chart.Panels.Lines;
using Mobile.ViewModels.Chart.Panels.ScalePrecision;
using Mobile.ViewModels.Chart.Panels.SpotPrices;
using Mobile.ViewModels.Chart.Panels.Title;
using Mobile.ViewModels.Chart.Services;
using Mobile.ViewModels.Chart.Symbol;
using Mobile.ViewModels.Chart.Targets.Bbsp;
using Mobile.ViewModels.Chart.Targets.TradingCentral;
using Mobile.ViewModels.Chart.Trades;
using Core.Tools.Cancellation;
using Mobile.ViewModels.Chart.Extensions;
using Mobile.Domain.Context;
using Mobile.Domain.ValueSources;
using Core.Tools.NotifyPropertyChanged;
using System.ComponentModel;

namespace Mobile.ViewModels.Chart.Panels
{
    public interface IMainPanelViewModel : IViewModel, INotifyPropertyChanged, IPanelViewModel, IDisposable
    {
        IUIThreadChartPriceScrollableCollectionViewModel ChartPriceScrollables { get; }
        IUIThreadTradingCentralTargetViewModel TradingCentralTarget { get; }
        IUIThreadBbspTargetViewModel BbspTarget { get; }
        IScrollToDefaultPositionViewModel ScrollToDefaultPositionViewModel { get; }
        IChartSymbolSelectorViewModel SymbolSelectorViewModel { get; }
        /// <summary>
        /// Declared only on the main panel; indicator panels do not offer it.
        /// </summary>
        void GoToDefaultPositionAndScaleToFit();
        /// <summary>
        /// Repeats the IPanelViewModel member and hides it, so a single public implementation
        /// method satisfies both declarations.
        /// </summary>
        IYTransformation GetYTransformationForScaleToFit();
        /// <summary>
        /// Also repeats an IPanelViewModel member, so callers through either interface reach the
        /// same implementation.
        /// </summary>
        void OnYTransformationChanged();
    }
}
