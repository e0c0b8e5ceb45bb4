using System;
using System.ComponentModel;

namespace Mobile.ViewModels.Apps.CopyApp.RoiChart;

/// <summary>
/// The strategy provider heading of the copy dialogs (start, stop, add and remove funds).
/// </summary>
public interface IStrategyProviderTitleViewModel : INotifyPropertyChanged, IDisposable
{
    string Name { get; }
}
