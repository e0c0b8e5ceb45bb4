using System;
using System.ComponentModel;

namespace Mobile.ViewModels.Apps.CopyApp.StrategyProviders.Details;

/// <summary>
/// The main figures of one strategy provider, shown in its list item and on its details card.
/// </summary>
public interface IStrategyProviderMainDetailsViewModel : INotifyPropertyChanged, IDisposable
{
}
