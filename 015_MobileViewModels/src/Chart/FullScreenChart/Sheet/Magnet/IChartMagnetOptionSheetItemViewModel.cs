/*
 * Declares a magnet option of the chart sheet: the MagnetType it stands for and the command a
 * click runs, with change notification and disposal.
 */
using Core.Container;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Chart.Settings;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Chart.Extensions;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Controls.Alerts;
using Mobile.ViewModels.Extensions;
using Core.Binding.Core;
using Core.Tools.NotifyPropertyChanged;
using Mobile.Domain.Drawings.Magnet;
using System;
using System.Reactive;
using System.Reactive.Linq;
using System.ComponentModel;

namespace Mobile.ViewModels.Chart.FullScreenChart.Sheet.Magnet
{
    public interface IChartMagnetOptionSheetItemViewModel : IViewModel, INotifyPropertyChanged, IDisposable
    {
        MagnetType CurrentMagnetType { get; }
        IMobileCommand ClickCommand { get; }
    }
}
