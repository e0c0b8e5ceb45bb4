/*
 * Factory contract that builds a back stack synchronization service from the fragment activator,
 * fragment manager adapter and transaction availability service.
 */
using Mobile.Droid.ViewModels.Navigation.BackStack;

namespace Mobile.Droid.miriNex.Navigation;

public interface IBackStackSynchronizationServiceFactory
{
    IBackStackSynchronizationService Create(
        MainActivityFragmentActivator fragmentActivator,
        FragmentManagerAdapter fragmentManagerAdapter,
        IFragmentTransactionAvailabilityService fragmentTransactionAvailabilityService);
}
