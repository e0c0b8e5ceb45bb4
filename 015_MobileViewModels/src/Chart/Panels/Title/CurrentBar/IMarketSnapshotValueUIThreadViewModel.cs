/*
 * Contract for one market-snapshot value in a panel title: a colour, a display string and a
 * visibility flag, with change notification and disposal. As an IPanelValueViewModel it can be
 * placed in a title's Values array.
 */
using Core.Tools.Threading;
using Mobile.AlgoModel.DataManager;
using Mobile.Domain.Chart;
using Mobile.Domain.DataSeries;
using Mobile.Domain.ValueSources;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Chart.Context;
using Mobile.ViewModels.Chart.Services;
using Mobile.ViewModels.Extensions;
using System;
using Core.Tools.System;
using Core.Tools.NotifyPropertyChanged;
using System.ComponentModel;

namespace Mobile.ViewModels.Chart.Panels.Title.CurrentBar
{
    public interface IMarketSnapshotValueUIThreadViewModel : IPanelValueViewModel, IViewModel, INotifyPropertyChanged, IDisposable
    {
        Argb Argb { get; }
        string DisplayValue { get; }
        bool IsVisible { get; }
    }
}
