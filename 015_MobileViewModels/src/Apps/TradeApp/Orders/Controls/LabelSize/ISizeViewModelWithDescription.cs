using System;
using System.ComponentModel;

namespace Mobile.ViewModels.Apps.TradeApp.Orders.Controls.LabelSize;

/// <summary>
/// A size editor with a text that describes the size.
/// </summary>
public interface ISizeViewModelWithDescription : INotifyPropertyChanged, IDisposable
{
}
