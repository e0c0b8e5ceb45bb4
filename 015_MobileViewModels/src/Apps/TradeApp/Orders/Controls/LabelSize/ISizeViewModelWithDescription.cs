using System;
using System.ComponentModel;
using Mobile.ViewModels.Controls.SizeControl;

namespace Mobile.ViewModels.Apps.TradeApp.Orders.Controls.LabelSize;

/// <summary>
/// A size editor with a text that describes the size.
/// </summary>
public interface ISizeViewModelWithDescription : ISizeViewModel, INotifyPropertyChanged, IDisposable
{
    /// <summary>
    /// The size of the size context written out for the symbol (e.g. "1 Lot" or "100,000 EUR").
    /// </summary>
    string Description { get; }
}
