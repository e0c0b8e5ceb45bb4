/*
 * Creates BackStackSynchronizationService instances, injecting the UI-thread back stack it was
 * built with. Callers therefore supply only the fragment activator, the adapter and the
 * availability service.
 */
using Mobile.Droid.ViewModels.Navigation.BackStack;
using Mobile.ViewModels.Services.Navigation.BackStack;

namespace Mobile.Droid.miriNex.Navigation;

public class BackStackSynchronizationServiceFactory : IBackStackSynchronizationServiceFactory
{
    private readonly IUIThreadBackStack _uiThreadBackStack;

    public BackStackSynchronizationServiceFactory(IUIThreadBackStack uiThreadBackStack)
    {
        _uiThreadBackStack = uiThreadBackStack;
    }

    public IBackStackSynchronizationService Create(
        MainActivityFragmentActivator fragmentActivator,
        FragmentManagerAdapter fragmentManagerAdapter,
        IFragmentTransactionAvailabilityService fragmentTransactionAvailabilityService)
    {
        // Each call returns a new service that subscribes at once and syncs immediately; the
        // caller must dispose it to unsubscribe.
        return new BackStackSynchronizationService(fragmentActivator, fragmentManagerAdapter, fragmentTransactionAvailabilityService, _uiThreadBackStack);
    }
}
