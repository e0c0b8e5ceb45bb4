/*
 * Exposes which kind of scroll back to the default position applies and the command that scrolls
 * to the end, with change notification.
 */
using Core.Binding.Core;
using Core.Container;
using Mobile.ViewModels.Chart.Context.ViewPort;
using Mobile.ViewModels.Commands;
using System;
using Core.Tools.NotifyPropertyChanged;
using System.ComponentModel;

namespace Mobile.ViewModels.Chart.Panels;

public interface IScrollToDefaultPositionViewModel : IViewModel, INotifyPropertyChanged, IDisposable
{
    ScrollToDefaultPositionKind ScrollToDefaultPositionKind { get; }
    IMobileCommand ScrollToTheEndCommand { get; }
}
