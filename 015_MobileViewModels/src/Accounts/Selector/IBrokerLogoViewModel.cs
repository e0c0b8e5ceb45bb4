/*
 * A broker logo view model: whether it shows and which logo image it wraps.
 */
using System;
using System.ComponentModel;
using Mobile.Domain.Broker;

namespace Mobile.ViewModels.Accounts.Selector;

public interface IBrokerLogoViewModel : IDisposable, INotifyPropertyChanged
{
    bool IsVisible { get; }
    IBrokerLogo PlatformImageWrapper { get; }
}
