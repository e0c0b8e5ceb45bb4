/*
 * Wraps an existing broker logo view model and adds two fixed display values, the letters and
 * their colour, worked out once when it is built. Visibility, the image, change notifications and
 * disposal all pass straight through to the wrapped view model.
 */
using System.ComponentModel;
using Core.Tools.System;
using Mobile.Domain.Broker;
using Mobile.ViewModels.Accounts;
using Mobile.ViewModels.Accounts.Selector;

namespace Mobile.ViewModels.Apps.TradeApp.History.DealDetails.Cards.Closing;

/// <summary>
/// The account's broker logo; a logo of coloured letters gives its letters and colour, any other
/// the broker title's first letter on grey.
/// </summary>
public sealed class ClosingDealBrokerLogoViewModel : IClosingDealBrokerLogoViewModel
{
    private readonly IBrokerLogoViewModel _brokerLogoViewModel;

    public ClosingDealBrokerLogoViewModel(IBrokerLogoViewModel brokerLogoViewModel, string brokerTitle)
    {
        _brokerLogoViewModel = brokerLogoViewModel;
        var letters = brokerLogoViewModel.PlatformImageWrapper as ColoredLetterBrokerLogo;
        // The logo's own letters win; otherwise [..1] takes the title's first character, e.g.
        // "north" gives "n", and a null or empty title gives an empty string instead of throwing.
        FirstLetterOfBrokerTitle = letters?.FirstLetters ?? (string.IsNullOrEmpty(brokerTitle) ? string.Empty : brokerTitle[..1]);
        // Only a coloured-letter logo brings its own colour; every other logo falls back to grey.
        Argb = (letters?.BrokerLogoColor ?? BrokerLogoColor.Gray).ToArgb();
    }

    public bool IsVisible => _brokerLogoViewModel.IsVisible;

    public IBrokerLogo PlatformImageWrapper => _brokerLogoViewModel.PlatformImageWrapper;

    public string FirstLetterOfBrokerTitle { get; }

    public Argb Argb { get; }

    /// <summary>
    /// Handlers are attached to the wrapped view model, so every notification comes from it;
    /// FirstLetterOfBrokerTitle and Argb never change after construction.
    /// </summary>
    public event PropertyChangedEventHandler PropertyChanged
    {
        add => _brokerLogoViewModel.PropertyChanged += value;
        remove => _brokerLogoViewModel.PropertyChanged -= value;
    }

    /// <summary>
    /// Disposes the logo view model handed in, so this object owns it from construction onwards.
    /// </summary>
    public void Dispose() => _brokerLogoViewModel.Dispose();
}
