/*
 * Builds a troubleshooting snapshot of the CId hub connection: its current state, whether login
 * was automatic, the current user and the last user seen logging in. The last user is captured
 * from the LoggedIn event subscribed in the constructor, so it remains set after the current user
 * is gone. Dispose unsubscribes that handler to release the provider from the status provider.
 */
using System;
using System.Runtime.CompilerServices;
using Core.Container;
using Mobile.Domain.Application;

namespace Mobile.Domain.Connection.Troubleshooting;

[Export(InstanceKind.SingleInstance, typeof(ITroubleshootingServiceStateProvider), typeof(CIdConnectionStateProvider))]
public class CIdConnectionStateProvider : ITroubleshootingServiceStateProvider, IDisposable
{
    private readonly ICIdMainConnectionStatusProvider _cIdMainConnectionStatusProvider;
    /// <summary>
    /// Null until the first LoggedIn event after construction; logins that happened before this
    /// provider existed are never seen.
    /// </summary>
    private CId.Account.ICIdUserProfile? _lastLoggedInUser;

    public CIdConnectionStateProvider(ICIdMainConnectionStatusProvider cIdMainConnectionStatusProvider)
    {
        _cIdMainConnectionStatusProvider = cIdMainConnectionStatusProvider;
        _cIdMainConnectionStatusProvider.LoggedIn += OnLoggedIn;
    }

    public IServiceState GetState()
    {
        return new CIdConnectionTroubleshootingState()
        {
            State = _cIdMainConnectionStatusProvider.Status.Value.State,
            IsLoggedInAutomatically = _cIdMainConnectionStatusProvider.IsLoggedInAutomatically,
            CurrentUserId = _cIdMainConnectionStatusProvider.LoggedInUser is {} user ? user.UserId : null,
            LastUserId = _lastLoggedInUser is {} lastUser ? lastUser.UserId : null,
        };
    }

    private void OnLoggedIn(CIdLoggedInEventArgs cIdLoggedInEventArgs)
    {
        _lastLoggedInUser = cIdLoggedInEventArgs.UserProfile;
    }

    public void Dispose()
    {
        _cIdMainConnectionStatusProvider.LoggedIn -= OnLoggedIn;
    }
}
