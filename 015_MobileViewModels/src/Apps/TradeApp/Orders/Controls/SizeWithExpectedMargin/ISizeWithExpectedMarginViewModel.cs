using System;
using System.ComponentModel;
using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.Apps.TradeApp.Orders.Controls.SizeWithExpectedMargin;

/// <summary>
/// The size editor of a new order with the margin the order would need.
/// </summary>
public interface ISizeWithExpectedMarginViewModel : IViewModelWithValidation, INotifyPropertyChanged, IDisposable
{
}
