/*
 * Holds the values of the authentication screen: the login identifier, the logged-in flag with its
 * initial value and an update event, and the phone details.
 */
using System;

namespace Mobile.ViewModels.CId;

public interface ICIdAuthenticationViewModelMementoService
{
    string? EmailOrCtid { get; set; }
    bool WasLoggedIn { get; set; }
    bool InitialWasLoggedIn { get; }

    long? PhoneOwnerId { get; set; }
    string? PhoneNumber { get; set; }

    event Action? WasLoggedInUpdated;
}
