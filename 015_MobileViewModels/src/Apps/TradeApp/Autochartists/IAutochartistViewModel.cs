using System;
using System.ComponentModel;
using Mobile.Domain.Async;

namespace Mobile.ViewModels.Apps.TradeApp.Autochartists;

/// <summary>
/// One Autochartist pattern of a symbol, with its chart image. The card shows it once Initialization has completed.
/// </summary>
public interface IAutochartistViewModel : IAsyncInitialization, INotifyPropertyChanged, IDisposable
{
}
