/*
 * Describes the stop copying screen: a ROI chart, strategy title, equity and fee strings, a flag
 * for the stop-loss deactivation warning, tooltip commands and an async stop command.
 */
using Core.Binding.Core;
using Core.Tools.NotifyPropertyChanged;
using Mobile.ViewModels.Apps.CopyApp.RoiChart;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Commands.Async;
using Mobile.ViewModels.Services.Analytic;
using System.ComponentModel;

namespace Mobile.ViewModels.Apps.CopyApp.Copying.StopCopying;

public interface IStopCopyingViewModel : INavigatableViewModel, INotifyPropertyChanged, ITitleProvider, IAnalyticIdProvider
{
    bool IsInitialized { get; }

    IRoiChartViewModel ChartViewModel { get; }

    IStrategyProviderTitleViewModel StrategyProviderTitleViewModel { get; }

    string EquityString { get; }

    string PerformanceFeeString { get; }

    string ManagementFeeString { get; }

    bool IsWarningMessageDeactivateStopLossVisible { get; }

    IMobileCommand OpenEquityTooltipCommand { get; }

    IMobileCommand OpenPerformanceFeeTooltipCommand { get; }

    IMobileCommand OpenManagementFeeTooltipCommand { get; }

    /// <summary>
    /// An async command, but not the busy variant that the remove and restart screens use.
    /// </summary>
    IAsyncMobileCommand StopCopyingCommand { get; }

    IMobileCommand OpenWarningAboutDeactivateEquityStopLossTooltipCommand { get; }
}
