using System;
using System.ComponentModel;

namespace Mobile.ViewModels.Apps.TradeApp.Autochartists;

/// <summary>
/// An image of a blotter card, loaded from its address.
/// </summary>
public interface IImageViewModel : INotifyPropertyChanged, IDisposable
{
    string ImageUrl { get; }
}
