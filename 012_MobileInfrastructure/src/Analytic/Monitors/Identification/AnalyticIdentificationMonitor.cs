/*
 * Keeps the analytic identity in step with the sign-in service: the constructor subscribes to
 * AuthTokenChanged and then calls Update once, so a session already present at creation is
 * identified at once.
 */
using Core.Container;
using Mobile.Domain.Analytic;
using Mobile.Domain.Analytic.Events.Account;
using Mobile.Domain.CId;

namespace Mobile.Infrastructure.Analytic.Monitors.Identification;

/// <summary>
/// On each change of the auth token: a signed-in profile is identified by its user id and tracked as logged in
/// once; signing out resets the analytic identity.
/// </summary>
[Export(InstanceKind.Singleton, typeof(IAnalyticIdentificationMonitor))]
public sealed class AnalyticIdentificationMonitor : IAnalyticIdentificationMonitor
{
    private readonly IAnalyticService _analyticService;
    private readonly ICIdLoginService _cIdLoginService;
    private long? _identifiedUserId;

    public AnalyticIdentificationMonitor(ICIdLoginService cIdLoginService, IAnalyticService analyticService)
    {
        _cIdLoginService = cIdLoginService;
        _analyticService = analyticService;
        _cIdLoginService.AuthTokenChanged += Update;
        Update();
    }

    private void Update()
    {
        var profile = _cIdLoginService.UserProfile;
        // A missing profile or an empty token counts as signed out; Reset runs only if a user was
        // identified, so repeated sign-outs send nothing.
        if (profile is null || string.IsNullOrEmpty(_cIdLoginService.AuthToken))
        {
            if (_identifiedUserId is not null)
            {
                _identifiedUserId = null;
                _analyticService.Reset();
            }
            return;
        }

        // Token refreshes for the same user stop here; a different user, for example 42 then 43
        // without a sign-out, is identified again without a Reset.
        if (_identifiedUserId == profile.UserId)
        {
            return;
        }

        _identifiedUserId = profile.UserId;
        var userId = profile.UserId.ToString();
        _analyticService.Identify(userId);
        _analyticService.Track(new LoggedInAnalyticEvent(userId, "email", profile.RegistrationDateInUtc, profile.CTIdStatus.ToString()));
    }
}
