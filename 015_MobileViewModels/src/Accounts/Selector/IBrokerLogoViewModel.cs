using System;
using Mobile.Domain.Broker;

namespace Mobile.ViewModels.Accounts.Selector;

public interface IBrokerLogoViewModel : IDisposable
{
    bool IsVisible { get; }
    IBrokerLogo PlatformImageWrapper { get; }
}
