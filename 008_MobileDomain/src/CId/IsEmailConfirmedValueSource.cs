/*
 * Exposes whether the logged-in user's email is confirmed, as a value source computed on the main
 * thread. It recomputes after profile updates and logins, and yields false while no user is logged
 * in.
 */
using Core.Tools.Threading;
using Core.Container;

using Mobile.Domain.Connection;
using Mobile.Domain.ValueSources;

namespace Mobile.Domain.CId;

[Export(InstanceKind.SingleInstancePerContainer, typeof(IIsEmailConfirmedValueSource))]
public class IsEmailConfirmedValueSource : ValueSource<bool>, IIsEmailConfirmedValueSource
{
    private readonly ICIdMainConnectionStatusProvider _cIdMainConnectionStatusProvider;

    public IsEmailConfirmedValueSource(ICIdMainConnectionStatusProvider cIdMainConnectionStatusProvider)
        : base(ThreadKind.Main)
    {
        _cIdMainConnectionStatusProvider = cIdMainConnectionStatusProvider;
        cIdMainConnectionStatusProvider.ProfileUpdated += Invalidate;
        cIdMainConnectionStatusProvider.LoggedIn += OnUserLoggedIn;
    }

    /// <summary>
    /// The login arguments are ignored; the new user is read back from the provider in
    /// CalculateValue.
    /// </summary>
    private void OnUserLoggedIn(CIdLoggedInEventArgs cIdUserProfile)
    {
        Invalidate();
    }

    protected override bool CalculateValue()
    {
        return _cIdMainConnectionStatusProvider.LoggedInUser?.IsEmailConfirmed ?? false;
    }

    /// <summary>
    /// Unsubscribes both handlers that the constructor attached.
    /// </summary>
    public void Dispose()
    {
        _cIdMainConnectionStatusProvider.ProfileUpdated -= Invalidate;
        _cIdMainConnectionStatusProvider.LoggedIn -= OnUserLoggedIn;
    }
}
