/*
 * Guards re-entry with a flag. It is set, and CanExecuteChanged raised, before the navigation
 * starts. It is cleared, with another raise, in a finally block whether the navigation completes
 * or fails.
 */
using System;
using System.Threading.Tasks;
using Core.Tools.Application.Instrumentation.Log;

namespace Mobile.ViewModels.Commands.Navigation;

/// <summary>
/// Runs the navigation on the main thread. It cannot execute again until the navigation has
/// finished: an action at once, an asynchronous one when its task completes.
/// </summary>
public class NavigationCommand : MobileCommandBase, INavigationCommand
{
    private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(NavigationCommand));

    private readonly Func<Task> _navigate;
    private readonly Func<bool>? _canExecute;
    private bool _isNavigating;

    public NavigationCommand(Func<Task> navigate, Func<bool>? canExecute = null)
    {
        _navigate = navigate ?? throw new ArgumentNullException(nameof(navigate));
        _canExecute = canExecute;
    }

    public NavigationCommand(Action navigate, Func<bool>? canExecute = null)
        : this(ToFunc(navigate), canExecute)
    {
    }

    protected sealed override bool CanExecuteForMainThread()
    {
        return !_isNavigating && (_canExecute?.Invoke() ?? true);
    }

    /// <summary>
    /// This is async void, so any exception from the navigation is caught and logged here rather
    /// than escaping. A synchronous throw from a wrapped action is caught the same way, because
    /// _navigate is invoked inside the try.
    /// </summary>
    protected sealed override async void ExecuteForMainThread()
    {
        if (_isNavigating)
        {
            return;
        }

        _isNavigating = true;
        RaiseCanExecuteChanged();
        try
        {
            await _navigate();
        }
        catch (Exception e)
        {
            _logger.Error(e, "Navigation failed");
        }
        finally
        {
            _isNavigating = false;
            RaiseCanExecuteChanged();
        }
    }

    /// <summary>
    /// Runs in the constructor chain, so a null action throws before the main constructor body
    /// runs.
    /// </summary>
    private static Func<Task> ToFunc(Action navigate)
    {
        if (navigate == null)
        {
            throw new ArgumentNullException(nameof(navigate));
        }

        return () =>
        {
            navigate();
            return Task.CompletedTask;
        };
    }
}
