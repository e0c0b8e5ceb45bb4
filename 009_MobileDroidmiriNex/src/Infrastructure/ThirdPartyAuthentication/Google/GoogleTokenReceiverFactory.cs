/*
 * Creates a new Google token receiver on each Create call and hands it the activity-results
 * service and UI-thread main-activity provider injected here.
 */
using Mobile.Droid.miriNex.Infrastructure.ActivityResultsHandling;
using Mobile.Droid.miriNex.Services.MainActivity;
using Mobile.Droid.Infrastructure.ThirdPartyAuthentication.Google;

namespace Mobile.Droid.miriNex.Infrastructure.ThirdPartyAuthentication.Google
{
    public class GoogleTokenReceiverFactory : IGoogleTokenReceiverFactory
    {
        private readonly IUIThreadMainActivityProvider _uiThreadMainActivityProvider;
        private readonly IActivityResultsService _activityResultsService;

        public GoogleTokenReceiverFactory(
            IActivityResultsService activityResultsService,
            IUIThreadMainActivityProvider uiThreadMainActivityProvider)
        {
            _activityResultsService = activityResultsService;
            _uiThreadMainActivityProvider = uiThreadMainActivityProvider;
        }

        public IGoogleTokenReceiver Create()
        {
            // Each call returns a new receiver, so receivers share nothing but the two injected
            // services.
            return new GoogleTokenReceiver(_activityResultsService, _uiThreadMainActivityProvider);
        }
    }
}
