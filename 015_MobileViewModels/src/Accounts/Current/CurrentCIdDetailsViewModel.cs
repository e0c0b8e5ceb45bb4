/*
 * Exposes the signed-in user's e-mail and nickname, reading them from the logged-in user service
 * on every get. The service's login, sign-out and profile-update events all raise change
 * notifications for both properties, so bindings re-read them. Dispose removes the handlers;
 * without it, the service keeps this transient view model alive.
 */
using Core.Container;
using Mobile.Domain.Connection;
using Mobile.ViewModels.Base;

namespace Mobile.ViewModels.Accounts.Current;

/// <summary>
/// The e-mail and nickname of the signed-in cTrader ID; refreshed when the user signs in, out or the profile changes.
/// </summary>
[Export(InstanceKind.Transient, typeof(ICurrentCIdDetailsViewModel))]
public sealed class CurrentCIdDetailsViewModel : ViewModel, ICurrentCIdDetailsViewModel
{
    private readonly ICIdLoggedInUserService _loggedInUserService;

    public CurrentCIdDetailsViewModel(ICIdLoggedInUserService loggedInUserService)
    {
        _loggedInUserService = loggedInUserService;
        _loggedInUserService.LoggedIn += OnLoggedIn;
        _loggedInUserService.SignedOut += OnProfileChanged;
        _loggedInUserService.ProfileUpdated += OnProfileChanged;
    }

    /// <summary>
    /// Empty when nobody is signed in, so after sign-out the bindings show blank text rather than
    /// null.
    /// </summary>
    public string Email => _loggedInUserService.LoggedInUser?.Email ?? string.Empty;

    public string Nickname => _loggedInUserService.LoggedInUser?.Nickname ?? string.Empty;

    /// <summary>
    /// Adapts LoggedIn's argument-taking signature to the shared handler; the arguments are not
    /// used.
    /// </summary>
    private void OnLoggedIn(CIdLoggedInEventArgs args) => OnProfileChanged();

    private void OnProfileChanged()
    {
        RaisePropertyChanged(nameof(Email));
        RaisePropertyChanged(nameof(Nickname));
    }

    public override void Dispose()
    {
        _loggedInUserService.LoggedIn -= OnLoggedIn;
        _loggedInUserService.SignedOut -= OnProfileChanged;
        _loggedInUserService.ProfileUpdated -= OnProfileChanged;
        base.Dispose();
    }
}
