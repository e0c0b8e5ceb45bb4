using System;
using System.ComponentModel;
using Mobile.Domain.Deals;

namespace Mobile.ViewModels.Apps.TradeApp.History;

/// <summary>
/// A row of the trade history: one closing deal.
/// </summary>
public interface IDealViewModel : INotifyPropertyChanged, IDisposable
{
    IClosingLightDeal Deal { get; }
}
