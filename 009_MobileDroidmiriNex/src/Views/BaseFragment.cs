/*
 * Base fragment that can defer inflating its layout. OnCreateView returns a FrameLayout holding
 * either the real layout, when InflatePriority is AfterAnimationEnd, or a ViewStub.
 * OnViewStateRestored then runs OnLayoutCreated and BindAndLocalize at once, or schedules
 * TryInflateViewStub through the view action scheduler, which does the same after inflating.
 * DestroyViewIfNeeded, reached from OnDestroyView or OnFragmentRemove, disposes bindings,
 * unregisters the culture listener, cancels pending inflation and drops the cached root view.
 * InflatePriority survives recreation through the saved bundle.
 */
using Core.Binding.BindingContext;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using Core.Binding.Core;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Core.Tools.Performance;
using Core.Tools.Threading.Asserts;
using Mobile.Domain.MemoryProfiling;
using Mobile.Domain.TestTools.Performance;
using Mobile.Droid.miriNex.CoreBinding.Binding;
using Mobile.Droid.miriNex.CoreBinding.Views;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Infrastructure.Views;
using Mobile.Droid.Infrastructure;
using Mobile.Droid.Infrastructure.Views;
using Mobile.Infrastructure;
using Mobile.ViewModels.Localization;
using Mobile.ViewModels.Services.Analytic;
using Mobile.ViewModels.Services.Navigation.BackStack;

namespace Mobile.Droid.miriNex.Views;

public abstract class BaseFragment<TViewModel> : Fragment, IInflatePriorityProvider, ILayoutInflaterHolder, IFragmentWithDataContext, IBindable<TViewModel>, IFragmentRemoveListener, ICurrentCultureChangedUIThreadListener
    where TViewModel : class, INotifyPropertyChanged
{
    /// <summary>
    /// The key is the concrete type's full name, so each subclass stores its InflatePriority under
    /// its own entry.
    /// </summary>
    private readonly string _bundleKey;
    protected readonly ILogger Logger;
    // ReSharper disable once NotAccessedField.Local
    private IBindingBehavior _bindingBehavior;
    /// <summary>
    /// A new one is made for each created view, and its token goes to the scheduler with
    /// TryInflateViewStub; DestroyViewIfNeeded cancels it.
    /// </summary>
    private PrivateCancellationToken _inflateCancellationTokenSource;
    /// <summary>
    /// Set by OnFragmentRemove and cleared in OnCreate; while set, OnViewStateRestored and
    /// TryInflateViewStub do nothing.
    /// </summary>
    private bool _isFragmentRemoved;
    /// <summary>
    /// Set once per view and reset when the view is destroyed, so OnLayoutCreated and BindAndLocalize
    /// run at most once per view, whether reached from OnViewStateRestored or TryInflateViewStub.
    /// </summary>
    private bool _onLayoutInflatedEventsHappened;
    /// <summary>
    /// True once the real layout is in the hierarchy, either inflated directly in CreateView or
    /// through the stub; reset when the view is torn down.
    /// </summary>
    protected bool IsLayoutInflated { get; private set; }
    /// <summary>
    /// Makes teardown run once when both OnFragmentRemove and OnDestroyView reach
    /// DestroyViewIfNeeded; cleared again in OnCreateView.
    /// </summary>
    protected bool IsViewDestroyed;
    /// <summary>
    /// While this is non-null, OnCreateView returns it instead of building a new hierarchy;
    /// DestroyViewIfNeeded nulls it.
    /// </summary>
    private View _rootView;
    private ViewStub _viewStub;
    private bool IsViewDisposedOrRemoving => View is null || IsRemoving;

    protected BaseFragment()
    {
        _bundleKey = GetType().FullName!;
        MemoryMonitorService.Add(this);
        Logger = LoggerFactory.GetClassLogger(GetType().Name);
        Logger.Info(PerformanceLogMark.ViewStartedCreation + " " + GetType().Name);
        
        // Created here, before any view, so DataContext can be set as soon as the fragment exists.
        BindingContext = new AndroidBindingContext(this, null);
    }
    
    protected virtual int LayoutId => 2131427661;
    
    void IBindable<TViewModel>.CreateBindings(IBindingSet bindingSet)
    {
        // Bindings are described against the current View, so this must run after the layout
        // exists, which BindAndLocalize ensures.
        CreateBindings(View, ((BindingSetWrapper<BaseFragment<TViewModel>, TViewModel>)bindingSet).BindingSet);
    }

    public TViewModel DataContext
    {
        get
        {
            ThreadAssert.IsUI();
            return (TViewModel)BindingContext.DataContext;
        }
        set
        {
            ThreadAssert.IsUI();
            BindingContext.DataContext = value;
        }
    }

    public IBindingContext BindingContext { get; }

    public virtual BindMode Prebind(TViewModel viewModel)
    {
        return BindMode.TwoWay;
    }

    /// <summary>
    /// Only registered as a listener from BindAndLocalize; it re-localizes and refreshes bindings,
    /// and does nothing when no view exists.
    /// </summary>
    public virtual void OnCurrentCultureChangedInUIThread()
    {
        if (View is not null)
        {
            Localize(View);
            _bindingBehavior?.InvalidateBindings();
        }
    }
    
    /// <summary>
    /// Marks the fragment removed so pending inflation and later state restoration are rejected,
    /// and tears the view down immediately rather than waiting for OnDestroyView.
    /// </summary>
    public void OnFragmentRemove()
    {
        Logger.Info(nameof(OnFragmentRemove));
        _isFragmentRemoved = true;
        DestroyViewIfNeeded();
    }
    
    object IFragmentWithDataContext.DataContext => DataContext;

    public virtual InflatePriority InflatePriority { get; set; }

    public override void OnCreate(Bundle savedInstanceState)
    {
        using (SystemTrace.Measure(() => $"{GetType().Name}.OnCreate"))
        {
            _isFragmentRemoved = false;
            Logger.Info("OnCreate((Bundle " + savedInstanceState.ToStringOrNullValue() + "))");
            // Runs before base.OnCreate so InflatePriority is already restored when the view is
            // created.
            RestoreInflatePriority(savedInstanceState);
            DroidInfrastructureServices.ClearBundleIfNeededService.ClearIfNeeded(savedInstanceState);
            base.OnCreate(savedInstanceState.NullifyIfEmpty());
        }
    }

    public override void OnViewStateRestored(Bundle savedInstanceState)
    {
        using (SystemTrace.Measure(() => $"{GetType().Name}.OnViewStateRestored"))
        {
            base.OnViewStateRestored(savedInstanceState);
            if (_isFragmentRemoved)
            {
                Logger.Info($"{nameof(OnViewStateRestored)} rejected because fragment has already been removed");
                return;
            }
            // The layout is already present when CreateView inflated it directly or the stub was
            // inflated earlier for this view; the flag keeps setup to one run.
            if (IsLayoutInflated)
            {
                if (_onLayoutInflatedEventsHappened)
                {
                    return;
                }
                _onLayoutInflatedEventsHappened = true;
                
                OnLayoutCreated();
                BindAndLocalize();
            }
            else
            {
                // With no token yet, None is used, so the scheduled inflation cannot be cancelled
                // by teardown and relies on the state checks in TryInflateViewStub.
                DroidInfrastructureServices.ViewActionScheduler.InvokeOrSchedule(TryInflateViewStub, nameof(BaseFragment<TViewModel>) + "." + nameof(TryInflateViewStub), InflatePriority,
                    _inflateCancellationTokenSource?.PublicToken ?? PublicCancellationToken.None);
            }
        }
    }

    protected virtual void OnLayoutCreated()
    {
    }
    
    private void RestoreInflatePriority(Bundle savedInstanceState)
    {
        if (savedInstanceState is null)
        {
            return;
        }
        // Android's GetInt yields 0 when the key is absent, and that value is cast to
        // InflatePriority.
        InflatePriority = savedInstanceState.GetInt(_bundleKey).CastTo<InflatePriority>();
    }

    public override void OnSaveInstanceState(Bundle outState)
    {
        base.OnSaveInstanceState(outState);
        
        if (outState is not null)
        {
            // Stored as an int and read back by RestoreInflatePriority on recreation.
            outState.PutInt(_bundleKey, (int)InflatePriority);
        }
        Logger.Info($"Bundle length: {outState?.ToString().Length}");
    }

    public sealed override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
    {
        using (SystemTrace.Measure(() => $"{GetType().Name}.OnCreateView"))
        {
            IsViewDestroyed = false;
            // IsViewDestroyed is reset first, so a reused root is still torn down later.
            if (_rootView is not null)
            {
                return _rootView;
            }
            _inflateCancellationTokenSource = new PrivateCancellationToken();
                
            base.OnCreateView(inflater, container, savedInstanceState);
            
            _rootView = CreateView(inflater);

            return _rootView;
        }
    }

    /// <summary>
    ///  Try inflate ViewStub to replenish <see cref="View"/>
    /// <remarks>Can be invoked from UI thread</remarks>
    /// </summary>
    private void TryInflateViewStub()
    {
        // Skips inflating when the view is gone or being removed, the layout already exists, or
        // the fragment was removed after scheduling.
        if (IsViewDisposedOrRemoving
            || IsLayoutInflated
            || _isFragmentRemoved)
        {
            return;
        }
        Logger.Info("Inflate invoked for " + GetType().Name);
        using (TimeLog.Start(this, PerformanceLogMark.FragmentInflated))
        {
            // Inflating replaces the stub inside the FrameLayout with the layout; because
            // InflatedId is NoId, the layout keeps its own root id.
            _viewStub?.Inflate();
            IsLayoutInflated = true;

            if (!_onLayoutInflatedEventsHappened)
            {
                _onLayoutInflatedEventsHappened = true;
                OnLayoutCreated();
                BindAndLocalize();
            }
            // If OnResume already ran before inflation, it skipped OnLayoutResume, so it is called
            // here instead.
            if (IsResumed)
            {
                OnLayoutResume();
            }
        }
    }

    public override void OnDestroyView()
    {
        Logger.Info(nameof(OnDestroyView));
        DestroyViewIfNeeded();
        base.OnDestroyView();
    }

    /// <summary>
    /// Teardown order: dispose bindings, then run OnLayoutDestroy and remove the culture listener
    /// only if the layout was inflated, since that is when they were set up. Next reset flags and
    /// cancel pending inflation, then empty and dispose the root so the next OnCreateView builds a
    /// fresh one.
    /// </summary>
    private void DestroyViewIfNeeded()
    {
        if (IsViewDestroyed)
        {
            return;
        }
        IsViewDestroyed = true;
        using (TimeLog.Start(this))
        using (SystemTrace.Measure(() => $"OnDestroyView {GetType().Name}"))
        {
            _bindingBehavior?.Dispose();
                
                
            if (IsLayoutInflated)
            {
                OnLayoutDestroy();
                DroidInfrastructureServices.CurrentCultureUIThreadNotificationService.CurrentCultureChangedEvent.RemoveListener(this);
            }
            _viewStub = null;
            IsLayoutInflated = false;
            _onLayoutInflatedEventsHappened = false;
            _inflateCancellationTokenSource?.Cancel();
        }

        if (_rootView is ViewGroup vg)
        {
            vg.RemoveAllViews();
        }
        _rootView?.Dispose();
        _rootView = null;
    }

    protected virtual View CreateView(LayoutInflater inflater)
    {
        using (SystemTrace.Measure(() => $"{GetType().Name}.CreateView"))
        {
            var frameLayout = new FrameLayout(Context);
                
            View innerView;
            // Only AfterAnimationEnd inflates synchronously here; every other priority starts with
            // a stub that TryInflateViewStub fills later.
            if (InflatePriority == InflatePriority.AfterAnimationEnd)
            {
                innerView = InflateOriginalLayout(frameLayout, inflater);
                IsLayoutInflated = true;
            }
            else
            {
                _viewStub = CreateViewStub();
                innerView = _viewStub;
            }
            frameLayout.AddView(innerView);
            return frameLayout;
        }
    }

    private View InflateOriginalLayout(ViewGroup frameLayout, LayoutInflater inflater)
    {
        // The FrameLayout is passed only to resolve layout params; attachToRoot is false because
        // CreateView adds the view itself.
        return inflater.Inflate(LayoutId, frameLayout, false);
    }

    private ViewStub CreateViewStub()
    {
        var viewStub = new ViewStub(Context, LayoutId)
        {
            InflatedId = View.NoId
        };
        return viewStub;
    }

    protected T FindViewById<T>(int id) where T : View
    {
        // Unlike the dialog base, this returns null when there is no view instead of throwing.
        return View?.FindViewById<T>(id);
    }

    protected virtual void OnLayoutDestroy()
    {
    }

    /// <summary>
    /// Creates the binding behavior, localizes the new view, and only then subscribes to culture
    /// changes, so the listener never sees an unlocalized layout.
    /// </summary>
    private void BindAndLocalize()
    {
        using (SystemTrace.Measure(() => $"OnLayoutCreated {GetType().Name}"))
        {
            _bindingBehavior = DroidInfrastructureServices.BindingBehaviorFactory.Create<BaseFragment<TViewModel>, TViewModel>(this);
            Localize(View);
            DroidInfrastructureServices.CurrentCultureUIThreadNotificationService.CurrentCultureChangedEvent.AddListener(this, true);
        }
    }

    protected virtual void OnLayoutResume()
    {
    }

    public override void OnResume()
    {
        using (SystemTrace.Measure(() => $"{GetType().Name}.OnResume"))
        {
            base.OnResume();
            // Hides the keyboard on every resume, before layout-specific resume work.
            View.HideKeyboard();
                
            // When the stub is still pending, OnLayoutResume is deferred to TryInflateViewStub.
            if (IsLayoutInflated)
            {
                OnLayoutResume();
            }
        }
        Logger.Info(PerformanceLogMark.ViewCreated + " " + GetType().Name);
    }

    // ReSharper disable once VirtualMemberNeverOverridden.Global
    protected virtual void CreateBindings(View view, BindingDescriptionSet<BaseFragment<TViewModel>, TViewModel> bindingSet)
    {
    }

    protected virtual void Localize(View view)
    {
    }
    
    ~BaseFragment()
    {
        MemoryMonitorService.Remove();
    }

    LayoutInflater ILayoutInflaterHolder.LayoutInflater => LayoutInflater;
}
