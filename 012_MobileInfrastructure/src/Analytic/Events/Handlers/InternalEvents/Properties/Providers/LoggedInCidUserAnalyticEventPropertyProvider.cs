using Core.Container;
using Mobile.Domain.CId;

namespace Mobile.Infrastructure.Analytic.Events.Handlers.InternalEvents.Properties.Providers;

/// <summary>
/// The logged-in account-server user: the user id and the account's status; nothing before the
/// profile is known.
/// </summary>
[Export(typeof(ILoggedInCidUserAnalyticEventPropertyProvider), InstanceKind.Singleton)]
public class LoggedInCidUserAnalyticEventPropertyProvider : ILoggedInCidUserAnalyticEventPropertyProvider
{
    private readonly ICIdLoginService _cIdLoginService;

    public LoggedInCidUserAnalyticEventPropertyProvider(ICIdLoginService cIdLoginService)
    {
        _cIdLoginService = cIdLoginService;
    }

    public IEnumerable<KeyValuePair<string, object>> GetProperties()
    {
        var profile = _cIdLoginService.UserProfile;
        if (profile is null)
        {
            yield break;
        }

        yield return new("userId", profile.UserId);
        yield return new("ctidStatus", profile.CTIdStatus);
    }
}
