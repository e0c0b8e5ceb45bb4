using System;
using System.ComponentModel;

namespace Mobile.ViewModels.Accounts.Current;

/// <summary>
/// The signed-in cTrader ID shown in the side menu header.
/// </summary>
public interface ICurrentCIdDetailsViewModel : INotifyPropertyChanged, IDisposable
{
}
