/*
 * Pushes the app's time offset to the logged-in user's profile when the two differ. Start ties the
 * check to two triggers, a login and an offset change, and also runs it once immediately. Each
 * check compares the profile's TimezoneShift with the current offset. On a mismatch it hands the
 * offset to the profile update service, whose save is not awaited.
 */
using Core.Container;
using Core.Tools.Cancellation;
using Mobile.Domain.CId.Account;
using Mobile.Domain.CId.Storage;
using Mobile.Domain.Connection;
using Mobile.Domain.User;

namespace Mobile.Infrastructure.Server.Connection.CId.Profile;

/// <summary>
/// Keeps the time offset in the cTrader ID profile equal to the one the user chose in the app: checked at each
/// login and saved whenever the user changes it.
/// </summary>
[Export(InstanceKind.Singleton, typeof(ICidTimezoneShiftSyncService))]
public class CidTimezoneShiftSyncService : ICidTimezoneShiftSyncService
{
    private readonly ICIdLoggedInUserService _cIdLoggedInUserService;
    private readonly IUserTimeOffsetService _userTimeOffsetService;
    /// <summary>
    /// Resolved only when the first save is needed.
    /// </summary>
    private readonly Lazy<ICidProfileUpdateService> _cidProfileUpdateServiceLazy;
    private bool _isStarted;

    public CidTimezoneShiftSyncService(
        ICIdLoggedInUserService cIdLoggedInUserService,
        IUserTimeOffsetService userTimeOffsetService,
        Lazy<ICidProfileUpdateService> cidProfileUpdateServiceLazy)
    {
        _cIdLoggedInUserService = cIdLoggedInUserService;
        _userTimeOffsetService = userTimeOffsetService;
        _cidProfileUpdateServiceLazy = cidProfileUpdateServiceLazy;
    }

    public void Start()
    {
        // A second call to Start returns here, so the handlers are attached only once.
        if (_isStarted)
        {
            return;
        }

        _isStarted = true;
        _cIdLoggedInUserService.LoggedIn += _ => SyncIfDifferent();
        _userTimeOffsetService.TimeOffsetChanged += SyncIfDifferent;
        SyncIfDifferent();
    }

    private void SyncIfDifferent()
    {
        var user = _cIdLoggedInUserService.LoggedInUser;
        var offset = _userTimeOffsetService.UserTimeOffset;
        // Nothing is sent while no user is logged in, or when the values already match.
        if (user != null && user.TimezoneShift != offset)
        {
            _cidProfileUpdateServiceLazy.Value.SaveUserTimezoneShiftAsync(offset, PublicCancellationToken.None);
        }
    }
}
