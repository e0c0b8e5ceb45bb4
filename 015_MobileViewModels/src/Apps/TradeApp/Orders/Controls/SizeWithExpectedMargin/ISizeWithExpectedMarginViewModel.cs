using System;
using System.ComponentModel;
using Mobile.ViewModels.Controls.SizeControl;
using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.Apps.TradeApp.Orders.Controls.SizeWithExpectedMargin;

/// <summary>
/// The size editor of a new order with the margin the order would need.
/// </summary>
public interface ISizeWithExpectedMarginViewModel : IViewModelWithValidation, INotifyPropertyChanged, IDisposable
{
    ISizeViewModel SizeViewModel { get; }

    /// <summary>
    /// "Buy margin: 1,000.00 USD" (or the sell one) for the order's side and size; empty while it is not known.
    /// </summary>
    string ExpectedMargin { get; }
}
