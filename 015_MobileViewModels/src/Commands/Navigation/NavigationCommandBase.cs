/*
 * Guards a derived command's navigation with a flag that is set before ExecuteNavigation runs. The
 * flag is cleared by whichever comes first: the navigation service's NavigationEnded event or the
 * UI back stack's AfterUIBackStackChanged event.
 */
using System;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.ViewModels.Commands.Navigation;

/// <summary>
/// A command that opens a screen through ExecuteNavigation. After it has run it cannot execute
/// again until the navigation has ended and the UI back stack has caught up, so a double tap opens
/// one screen.
/// </summary>
public abstract class NavigationCommandBase : MobileCommandBase, INavigationCommand
{
    private readonly IUIBackStackMainThreadEventSource _uiBackStackMainThreadEventSource;
    private bool _isNavigating;

    protected NavigationCommandBase(IUIBackStackMainThreadEventSource uiBackStackMainThreadEventSource,
        INavigationService navigationService,
        bool defaultCanExecuteValueBeforeCalculationInMainThread = true,
        bool canExecuteAlwaysTrue = false)
        : base(defaultCanExecuteValueBeforeCalculationInMainThread, canExecuteAlwaysTrue)
    {
        _uiBackStackMainThreadEventSource = uiBackStackMainThreadEventSource;
        NavigationService = navigationService;

        // Neither event is tied to this command's own navigation, so any navigation end or back
        // stack change re-enables the command.
        _uiBackStackMainThreadEventSource.AfterUIBackStackChanged += OnNavigationFinished;
        NavigationService.NavigationEnded += OnNavigationFinished;
    }

    protected INavigationService NavigationService { get; }

    protected abstract void ExecuteNavigation();

    /// <summary>
    /// An override that does not call this base method loses the double-tap guard.
    /// </summary>
    protected override bool CanExecuteForMainThread()
    {
        return !_isNavigating;
    }

    protected sealed override void ExecuteForMainThread()
    {
        if (_isNavigating)
        {
            return;
        }

        _isNavigating = true;
        RaiseCanExecuteChanged();
        try
        {
            ExecuteNavigation();
        }
        catch
        {
            _isNavigating = false;
            RaiseCanExecuteChanged();
            throw;
        }
    }

    private void OnNavigationFinished()
    {
        // When both events fire for one navigation, the second one finds the flag already cleared
        // and raises nothing.
        if (!_isNavigating)
        {
            return;
        }

        _isNavigating = false;
        RaiseCanExecuteChanged();
    }

    public override void Dispose()
    {
        _uiBackStackMainThreadEventSource.AfterUIBackStackChanged -= OnNavigationFinished;
        NavigationService.NavigationEnded -= OnNavigationFinished;
        base.Dispose();
    }
}
