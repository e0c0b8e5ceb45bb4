/*
 * Contract for one indicator line value in a panel title: visibility, colour and display text. It
 * is observable and disposable, and usable as an IPanelValueViewModel.
 */
using Mobile.AlgoModel;
using Mobile.Domain.DataSeries;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Chart.Panels.ScalePrecision;
using Mobile.ViewModels.Chart.Services;
using Core.Tools.System;
using Core.Tools.NotifyPropertyChanged;
using System.ComponentModel;

namespace Mobile.ViewModels.Chart.Panels.Title;

public interface IIndicatorValueUIThreadViewModel : IPanelValueViewModel, IViewModel, INotifyPropertyChanged, IDisposable
{
    bool IsVisible { get; }
    Argb Argb { get; }
    string DisplayValue { get; }
}
