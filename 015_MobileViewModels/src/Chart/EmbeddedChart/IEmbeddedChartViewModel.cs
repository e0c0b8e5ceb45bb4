/*
 * The contract for a view model that hosts a chart inside another page. It exposes the chart view
 * model, which can be set, and commands to open the chart full screen. It also has commands to
 * switch the time frame on a short or a long tap, and the frame-period and JSON contexts the chart
 * uses. Implementers raise property changes and must be disposed.
 */
using Core.Tools.Extensions;
using Core.Tools.Threading.Asserts;
using Core.Tools.Threading.SafeFields;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Base.Tabs;
using Core.Binding.Core;
using Core.Tools.NotifyPropertyChanged;
using Core.Tools.Tasks;
using Mobile.AlgoModel.Chart;
using Mobile.Domain.Chart;
using Mobile.Domain.Chart.Settings;
using Mobile.Domain.Context;
using Mobile.ViewModels.Chart.Context;
using Mobile.ViewModels.Chart.FullScreenChart;
using Mobile.ViewModels.Chart.Settings;
using Mobile.ViewModels.Chart.Settings.Period;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Commands.Navigation;
using Mobile.ViewModels.Services.Navigation;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.ComponentModel;

namespace Mobile.ViewModels.Chart.EmbeddedChart
{
    public interface IEmbeddedChartViewModel : IViewModel, INotifyPropertyChanged, IDisposable
    {
        /// <summary>
        /// The property is nullable, so every reader must handle the case where no chart is set.
        /// </summary>
        IChartViewModel? ChartViewModel { get; set; }
        IMobileCommand ShowFullScreenChartCommand { get; }
        IMobileCommand SwitchTimeFrameShortTapCommand { get; }
        IMobileCommand SwitchTimeFrameLongTapCommand { get; }
        IChartFramePeriodViewModel ChartFramePeriodViewModel { get; }
        IChartFramePeriodContext ChartFramePeriodContext { get; }
        IChartJsonContext ChartJsonContext { get; }
    }
}
