using System.ComponentModel;
using Mobile.Domain.Broker;

namespace Mobile.ViewModels.Accounts.Selector;

public sealed class BrokerLogoViewModel : IBrokerLogoViewModel
{
    public BrokerLogoViewModel(IBrokerLogo platformImageWrapper, bool isVisible)
    {
        PlatformImageWrapper = platformImageWrapper;
        IsVisible = isVisible;
    }

    public bool IsVisible { get; }
    public IBrokerLogo PlatformImageWrapper { get; }

    /// <summary>
    /// The logo and its visibility never change, so nothing is ever raised.
    /// </summary>
    public event PropertyChangedEventHandler PropertyChanged
    {
        add { }
        remove { }
    }

    /// <summary>
    /// The logo itself belongs to the logo repository cache, so nothing is released here.
    /// </summary>
    public void Dispose()
    {
    }
}
