/*
 * Brings the fragments into line with the UI-thread back stack by handing
 * FragmentManagerAdapter.Synchronize a copy of the stack entries and a fragment factory. It syncs
 * once at construction, on every collection change and whenever the availability service raises
 * Enabled. Calls made while transactions are disabled, or after Dispose, do nothing. The later
 * Enabled event still catches up, because each sync applies the whole current stack rather than a
 * single change.
 */
using System.Collections.Specialized;
using System.Linq;
using Core.Tools.Threading.Asserts;
using Mobile.Droid.ViewModels.Navigation.BackStack;
using Mobile.ViewModels.Services.Navigation.BackStack;

namespace Mobile.Droid.miriNex.Navigation;

/// <summary>
/// Makes the activity's fragments follow the UI-thread back stack: at once, on every change of the
/// stack, and when fragment transactions become possible again after the activity resumes.
/// Changes that arrive while transactions are not allowed are applied then.
/// </summary>
public class BackStackSynchronizationService : IBackStackSynchronizationService
{
    private readonly FragmentManagerAdapter _fragmentManagerAdapter;
    private readonly MainActivityFragmentActivator _fragmentActivator;
    private readonly IFragmentTransactionAvailabilityService _fragmentTransactionAvailabilityService;
    private readonly IUIThreadBackStack _uiThreadBackStack;
    private bool _isDisposed;

    public BackStackSynchronizationService(
        MainActivityFragmentActivator fragmentActivator,
        FragmentManagerAdapter fragmentManagerAdapter,
        IFragmentTransactionAvailabilityService fragmentTransactionAvailabilityService,
        IUIThreadBackStack uiThreadBackStack)
    {
        _fragmentActivator = fragmentActivator;
        _fragmentManagerAdapter = fragmentManagerAdapter;
        _fragmentTransactionAvailabilityService = fragmentTransactionAvailabilityService;
        _uiThreadBackStack = uiThreadBackStack;

        _uiThreadBackStack.UIThreadBackStack.CollectionChanged += OnBackStackChanged;
        _fragmentTransactionAvailabilityService.Enabled += Synchronize;

        Synchronize();
    }

    private void OnBackStackChanged(object sender, NotifyCollectionChangedEventArgs e) => Synchronize();

    private void Synchronize()
    {
        // The back stack collection and the fragment manager are only touched from the UI thread.
        ThreadAssert.IsUI();

        // Skipped changes are not queued; the next sync after Enabled applies the full stack
        // instead.
        if (_isDisposed || !_fragmentTransactionAvailabilityService.IsEnabled)
        {
            return;
        }

        // ToList passes a copy, so later changes to the live collection don't alter the list being
        // applied.
        _fragmentManagerAdapter.Synchronize(_uiThreadBackStack.UIThreadBackStack.ToList(), _fragmentActivator.CreateFragment);
    }

    public void Dispose()
    {
        if (_isDisposed)
        {
            return;
        }

        // Setting the flag first makes a repeated Dispose a no-op and stops any later event from
        // reaching the fragments.
        _isDisposed = true;
        _uiThreadBackStack.UIThreadBackStack.CollectionChanged -= OnBackStackChanged;
        _fragmentTransactionAvailabilityService.Enabled -= Synchronize;
    }
}
