/*
 * Serializes navigation requests from any caller. Each public method wraps its operation in a
 * request, enqueues it and starts a fire-and-forget processing pass, and a one-slot semaphore lets
 * only one pass drain the queue at a time. Requests tied to an app kind first ask the redirection
 * provider whether another app must be shown instead; if so, the requested operation is dropped
 * and a back stack for the target app is queued in its place. The operations themselves are
 * delegated to the internal navigation service, and NavigationEnded fires once a pass leaves the
 * queue empty.
 */
using System.Collections.Concurrent;
using Mobile.Domain.Services.App;
using Mobile.ViewModels.Apps;
using Mobile.ViewModels.Base;
using Core.Container;
using Core.Tools.Cancellation;

namespace Mobile.ViewModels.Services.Navigation.BackStack;

[Export(InstanceKind.SingleInstance, typeof(INavigationService))]
public class NavigationQueueManager : INavigationService, IDisposable
{
    private readonly IAutomaticRedirectionTargetProvider _automaticRedirectionTargetProvider;
    private readonly IMultiAppBackStackService _multiAppBackStackService;
    private readonly INavigationServiceInternal _navigationServiceInternal;

    /// <summary>
    /// Written by any caller, but drained only by the pass that holds _semaphore.
    /// </summary>
    private readonly ConcurrentQueue<NavigationRequest> _navigationRequests = new();
    private readonly SemaphoreSlim _semaphore = new(1, 1);

    public NavigationQueueManager(
        INavigationServiceInternal navigationServiceInternal,
        IAutomaticRedirectionTargetProvider automaticRedirectionTargetProvider,
        IMultiAppBackStackService multiAppBackStackService)
    {
        _navigationServiceInternal = navigationServiceInternal;
        _automaticRedirectionTargetProvider = automaticRedirectionTargetProvider;
        _multiAppBackStackService = multiAppBackStackService;
    }

    public void Push(INavigatableViewModel viewModel)
    {
        // The app kind comes from the runtime type of the instance; a type that maps to no app
        // yields null, and the request then skips the redirection check.
        var navigationRequest = new NavigationRequest(AppKind: viewModel.GetType().ToAppKind(),
                                                      Parameters: null,
                                                      NavigationOperation: () => _navigationServiceInternal.Push(viewModel));
        _navigationRequests.Enqueue(navigationRequest);
        _ = ProcessNavigationRequests();
    }

    public void Push(Type viewModelType, object? parameter = null)
    {
        var navigationRequest = new NavigationRequest(AppKind: viewModelType.ToAppKind(),
                                                      Parameters: parameter,
                                                      NavigationOperation: () => _navigationServiceInternal.Push(viewModelType, parameter));
        _navigationRequests.Enqueue(navigationRequest);
        _ = ProcessNavigationRequests();
    }

    public void SetBackStack(IBackStackConfiguration backStackConfiguration)
    {
        // The redirection check uses the root item of the configuration; an empty configuration
        // yields a null app kind and is applied without the check.
        var item = backStackConfiguration.BackStack.FirstOrDefault();
        var navigationRequest = new NavigationRequest(AppKind: item?.ViewModelType.ToAppKind(),
                                                      Parameters: item?.ViewModelParameter,
                                                      NavigationOperation: () => _navigationServiceInternal.SetBackStack(backStackConfiguration));
        _navigationRequests.Enqueue(navigationRequest);
        _ = ProcessNavigationRequests();
    }

    public void SetBackStack(Type viewModelType, object? parameter = null)
    {
        var navigationRequest = new NavigationRequest(AppKind: viewModelType.ToAppKind(),
                                                      Parameters: parameter,
                                                      NavigationOperation: () => _navigationServiceInternal.SetBackStack(viewModelType, parameter));
        _navigationRequests.Enqueue(navigationRequest);
        _ = ProcessNavigationRequests();
    }

    public void TryDisposeAndClose(INavigatableViewModel viewModel)
    {
        // A close request carries no app kind, so it is never redirected.
        var navigationRequest = new NavigationRequest(AppKind: null,
                                                      Parameters: null,
                                                      NavigationOperation: () => _navigationServiceInternal.TryDisposeAndClose(viewModel));
        _navigationRequests.Enqueue(navigationRequest);
        _ = ProcessNavigationRequests();
    }

    /// <summary>
    /// Answered at once from the current stack, whatever requests are still queued.
    /// </summary>
    public bool CanCloseWithoutKillApp() => _navigationServiceInternal.CanCloseWithoutKillApp();

    public event Action? BeforeNavigate
    {
        add => _navigationServiceInternal.BeforeNavigate += value;
        remove => _navigationServiceInternal.BeforeNavigate -= value;
    }

    public event Action? NavigationEnded;

    private async Task ProcessNavigationRequests()
    {
        // A pass that starts while another is draining waits here; if the other pass has emptied
        // the queue by then, it releases at once and does not raise NavigationEnded.
        await _semaphore.WaitAsync();

        if (_navigationRequests.IsEmpty)
        {
            _semaphore.Release();
            return;
        }

        try
        {
            // Requests enqueued while this loop runs, including those added by RedirectToApp, are
            // picked up by this same loop.
            while (_navigationRequests.TryDequeue(out var navigationRequest))
            {
                if (navigationRequest.AppKind is null)
                {
                    navigationRequest.NavigationOperation.Invoke();
                }
                else
                {
                    var redirectionTarget = await _automaticRedirectionTargetProvider.CheckIfRedirectionNeeded(navigationRequest.AppKind.Value, navigationRequest.Parameters, PublicCancellationToken.None);
                    if (redirectionTarget is null)
                    {
                        navigationRequest.NavigationOperation.Invoke();
                    }
                    else
                    {
                        // RedirectToApp enqueues the target app's back stack as a new request
                        // instead of applying it directly; this loop then dequeues and runs it,
                        // while the extra pass it started waits on the semaphore.
                        await RedirectToApp(redirectionTarget.Value);
                    }
                }
            }
        }
        finally
        {
            _semaphore.Release();
        }

        // Raised after the semaphore is released, and only when no request arrived after the loop
        // finished.
        if (_navigationRequests.IsEmpty)
        {
            NavigationEnded?.Invoke();
        }
    }

    private async Task RedirectToApp(AppKind appKind)
    {
        var backStack = await _multiAppBackStackService.GetBackStack(appKind, null, PublicCancellationToken.None);
        SetBackStack(backStack);
    }

    public void Dispose() => _semaphore.Dispose();

    /// <summary>
    /// AppKind and Parameters feed the redirection check; NavigationOperation is the deferred call
    /// to the internal service.
    /// </summary>
    private record NavigationRequest(AppKind? AppKind, object? Parameters, Action NavigationOperation);
}
