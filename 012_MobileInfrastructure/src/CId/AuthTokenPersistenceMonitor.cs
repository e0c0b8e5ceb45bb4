using Core.Container;
using Mobile.Domain.CId;

namespace Mobile.Infrastructure.CId;

/// <summary>
/// A user who chose not to keep the sign-in is not signed in again automatically with the stored token.
/// </summary>
[Export(InstanceKind.Singleton, typeof(IAuthTokenPersistenceMonitor))]
public sealed class AuthTokenPersistenceMonitor : IAuthTokenPersistenceMonitor
{
    private readonly ICIdLoginService _cIdLoginService;

    public AuthTokenPersistenceMonitor(ICIdLoginService cIdLoginService)
    {
        _cIdLoginService = cIdLoginService;
        _cIdLoginService.AuthTokenChanged += Update;
        Update();
    }

    private void Update()
    {
        if (_cIdLoginService.UserProfile is { SaveAuthToken: false } && _cIdLoginService.IsAutoLoginNeeded)
        {
            _cIdLoginService.IsAutoLoginNeeded = false;
        }
    }
}
