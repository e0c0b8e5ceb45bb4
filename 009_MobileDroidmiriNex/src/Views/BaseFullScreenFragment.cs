/*
 * Full-screen fragment for navigatable view models that takes part in the back stack. It creates
 * an ObtainBackStackItemBehavior in OnCreate and disposes it in OnDestroy. It reports the screen
 * to analytics each time the inflated layout resumes, and clears DataContext on detach.
 */
using Android.OS;
using Mobile.Infrastructure;
using Mobile.Infrastructure.Analytic;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Services.Analytic;
using Mobile.ViewModels.Services.Navigation.BackStack;

namespace Mobile.Droid.miriNex.Views;

public abstract class BaseFullScreenFragment<TViewModel> : BaseFragment<TViewModel>, IBackStackView where TViewModel : class, INavigatableViewModel
{
    public void Initialize()
    {
        CommonInfrastructureServices.UIThreadViewShownEventSource.RaiseEvent();
    }

    private ObtainBackStackItemBehavior<TViewModel> _obtainBackStackItemBehavior;

    public IBackStackItem BackStackItem { get; set; }

    public override void OnCreate(Bundle savedInstanceState)
    {
        base.OnCreate(savedInstanceState);
        // Created after base.OnCreate, so the InflatePriority restore and bundle handling have
        // already run.
        _obtainBackStackItemBehavior = new ObtainBackStackItemBehavior<TViewModel>(this);
    }

    protected override void OnLayoutResume()
    {
        base.OnLayoutResume();
        TrackAnalytic();
    }

    private void TrackAnalytic()
    {
        // Skipped when no view model is set, such as after OnDetach cleared it.
        if (DataContext != null)
        {
            ScreenAnalyticStaticService.TrackScreen(DataContext.AnalyticScreenId);
        }
    }

    public override void OnDetach()
    {
        Logger.Info($"{nameof(OnDetach)} for {GetType().Name} {GetHashCode()}");
        if (DataContext is not null)
        {
            // The setter asserts the UI thread and writes through BindingContext.
            DataContext = null;
        }
        base.OnDetach();
    }

    public override void OnDestroy()
    {
        Logger.Info($"{nameof(OnDestroy)} for {GetType().Name} {GetHashCode()}");
        _obtainBackStackItemBehavior?.Dispose();
        base.OnDestroy();
    }
}
