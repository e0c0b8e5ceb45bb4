using System;
using System.ComponentModel;

namespace Mobile.ViewModels.Apps.TradeApp.History.Offsets;

/// <summary>
/// One offset (a closing of part of a position) listed in a deal's details.
/// </summary>
public interface IDealOffsetViewModel : INotifyPropertyChanged, IDisposable
{
}
