/*
 * Sends a registration event to the Facebook app-events logger when an account authenticates for
 * the first time. The constructor subscribes to the main connection status provider's auth events,
 * and Dispose unsubscribes. Each event is dropped unless it is a first authentication and the
 * build has Facebook analytics turned on. Otherwise the handler reads the registration method
 * stored in the current registration method service and logs it.
 */
using Core.Container;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.CId;
using Mobile.Domain.Connection;
using Mobile.ViewModels.Services.Analytic;

namespace Mobile.ViewModels.CId;

[Export(typeof(ICIdAccountRegistrationObserver))]
public class CIdAccountRegistrationObserver : ICIdAccountRegistrationObserver
{
    private readonly IBuildConfiguration _buildConfiguration;
    private readonly ICIdMainConnectionStatusProvider _cIdMainConnectionStatusProvider;
    private readonly ICurrentRegistrationMethodService _currentRegistrationMethodService;
    private readonly IFacebookAppEventsLogger _facebookAppEventsLogger;

    public CIdAccountRegistrationObserver(
        ICurrentRegistrationMethodService currentRegistrationMethodService,
        ICIdMainConnectionStatusProvider cIdMainConnectionStatusProvider,
        IFacebookAppEventsLogger facebookAppEventsLogger,
        IBuildConfiguration buildConfiguration
    )
    {
        _currentRegistrationMethodService = currentRegistrationMethodService;
        _cIdMainConnectionStatusProvider = cIdMainConnectionStatusProvider;
        _facebookAppEventsLogger = facebookAppEventsLogger;
        _buildConfiguration = buildConfiguration;

        // The subscription keeps this handler attached to the provider until Dispose runs.
        _cIdMainConnectionStatusProvider.AuthEventReceived += OnAuthEventReceived;
    }

    private void OnAuthEventReceived(Domain.CId.Authentication.CIdAuthEventArgs cIdAuthEventArgs)
    {
        if (!cIdAuthEventArgs.IsFirstAuthentication)
        {
            return;
        }

        if (!_buildConfiguration.SendFacebookAnalytics)
        {
            return;
        }

        // The method is read when the event arrives, not when this object is built. For example,
        // the sign-up screen stores EmailOrPhonePassword before it sends its request, so a first
        // login that follows reports that method.
        var registrationMethod = _currentRegistrationMethodService.RegistrationMethod;
        _facebookAppEventsLogger.SendRegistrationEvent(registrationMethod);
    }

    public void Dispose()
    {
        _cIdMainConnectionStatusProvider.AuthEventReceived -= OnAuthEventReceived;
    }
}
