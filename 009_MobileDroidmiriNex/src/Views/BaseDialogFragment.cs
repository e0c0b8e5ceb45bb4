/*
 * Base for dialog fragments bound to an IDialogViewModel, connecting Android dialog lifecycle
 * callbacks to binding, analytics and back-stack support. The constructor registers with the
 * memory monitor and creates the binding context, and OnCreate sets up back-stack behavior.
 * OnViewStateRestored runs OnLayoutCreated, which applies cancelability and styles, creates the
 * binding behavior and localizes the view. OnResume hides the keyboard and records a screen view.
 * Teardown happens in OnDestroyView, OnDetach and OnDestroy, and the finalizer removes the
 * memory-monitor entry.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using AndroidX.Fragment.App;
using Core.Binding.BindingContext;
using Core.Binding.Core;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Extensions;
using Core.Tools.Performance;
using Core.Tools.Threading;
using Core.Tools.Threading.Asserts;
using Mobile.Domain.MemoryProfiling;
using Mobile.Droid.miriNex.CoreBinding.Binding;
using Mobile.Droid.miriNex.CoreBinding.Views;
using Mobile.Droid.miriNex.Infrastructure.Views;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.Infrastructure;
using Mobile.Droid.Infrastructure.Views;
using Mobile.Infrastructure;
using Mobile.Infrastructure.Analytic;
using Mobile.Infrastructure.Application;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Dialogs.Base;
using Mobile.ViewModels.Services.Analytic;
using Mobile.ViewModels.Services.Navigation.BackStack;
using AndroidBindingContext = Mobile.Droid.miriNex.CoreBinding.Binding.AndroidBindingContext;
using ViewExtensions = Mobile.Droid.miriNex.Extensions.ViewExtensions;
using Window = Android.Views.Window;

namespace Mobile.Droid.miriNex.Views;

public abstract class BaseDialogFragment<TViewModel>
    : AndroidX.Fragment.App.DialogFragment, ILayoutInflaterHolder, IFragmentWithDataContext, IBindable<TViewModel>, IBindingContextOwner, IBackStackView, Mobile.Droid.Infrastructure.Views.IDialogFragment
    where TViewModel : class, IDialogViewModel
{
    private readonly ILogger _logger;
    /// <summary>
    /// Created in OnLayoutCreated and disposed in OnDestroyView, so it lives only as long as the
    /// view and is null before the first layout.
    /// </summary>
    private IBindingBehavior _bindingBehavior;
    private ObtainBackStackItemBehavior<TViewModel> _obtainBackStackItemBehavior;

    public abstract override Dialog OnCreateDialog( Bundle savedInstanceState );

    protected BaseDialogFragment()
    {
        MemoryMonitorService.Add( this );
        _logger = LoggerFactory.GetClassLogger( GetType().Name );
        BindingContext = new AndroidBindingContext( this, null );
    }

    /// <summary>
    /// Sealed and obsolete. The value actually applied comes from IsTouchOutsideCancelable, which
    /// OnLayoutCreated copies into base.Cancelable, replacing anything set here earlier.
    /// </summary>
    [Obsolete( "Please use IsTouchOutsideCancelable instead" )]
    public sealed override bool Cancelable
    {
        get => base.Cancelable;
        set => base.Cancelable = value;
    }
    protected virtual bool IsTouchOutsideCancelable => false;
    public IBackStackItem BackStackItem { set; get; }

    public void Initialize()
    {
        CommonInfrastructureServices.UIThreadViewShownEventSource.RaiseEvent();
    }

    /// <summary>
    /// Routes the interface call to the overridable CreateBindingsInternal.
    /// </summary>
    void IBindable<TViewModel>.CreateBindings( IBindingSet bindingSet )
    {
        CreateBindingsInternal( bindingSet );
    }

    /// <summary>
    /// Both accessors call ThreadAssert.IsUI first. The value lives in the binding context, and the
    /// getter's cast throws InvalidCastException if that context holds an object of another type.
    /// </summary>
    public TViewModel DataContext
    {
        get
        {
            ThreadAssert.IsUI();
            return (TViewModel) ((IDataContextConsumer)BindingContext).DataContext;
        }
        set
        {
            ThreadAssert.IsUI();
            ((IDataContextConsumer)BindingContext).DataContext = value;
        }
    }
    public Core.Binding.BindingContext.IBindingContext BindingContext { get; }

    public virtual BindMode Prebind( TViewModel viewModel )
    {
        return BindMode.None;
    }

    object IFragmentWithDataContext.DataContext => DataContext;

    protected virtual void CreateBindingsInternal( IBindingSet bindingSet )
    {
        // Expects the wrapper type made for this fragment, and any other IBindingSet fails the
        // cast. Subclasses declare bindings by overriding CreateBindings(View, ...), which
        // receives the current View.
        CreateBindings( View, ((BindingSetWrapper<BaseDialogFragment<TViewModel>, TViewModel>)bindingSet).BindingSet );
    }
    
    public override void OnCreate( Bundle savedInstanceState )
    {
        using ( SystemTrace.Measure( () => GetType().Name + ".OnCreate" ) )
        {
            _logger.Info( $"OnCreate((Bundle {savedInstanceState.ToStringOrNullValue()}))" );
            // The bundle goes through ClearIfNeeded first, and NullifyIfEmpty then passes null for
            // an empty bundle, so the base class receives no saved state in that case.
            DroidInfrastructureServices.ClearBundleIfNeededService.ClearIfNeeded( savedInstanceState );
            base.OnCreate( savedInstanceState.NullifyIfEmpty() );
        }

        // Created after base.OnCreate and disposed in OnDestroy.
        _obtainBackStackItemBehavior = new(this);
    }

    public override void OnViewStateRestored( Bundle savedInstanceState )
    {
        using ( SystemTrace.Measure( () => GetType().Name + ".OnViewStateRestored" ) )
        {
            base.OnViewStateRestored( savedInstanceState );
            // Layout setup runs only after the base has restored view state, and it runs again
            // each time the view is recreated.
            OnLayoutCreated();
        }
    }
    

    public override void OnSaveInstanceState(Bundle outState)
    {
        base.OnSaveInstanceState(outState);
        // Logs the length of the bundle's string form, not its serialized size; a null outState
        // logs an empty value.
        _logger.Info($"Bundle length: {outState?.ToString().Length}");
    }

    public override void OnDetach()
    {
        _logger.Info( $"OnDetach for {GetType().Name} {GetHashCode()}" );
        // Clearing the view model before base.OnDetach releases it from this fragment's binding
        // context once the fragment leaves its host.
        if ( DataContext != null )
        {
            DataContext = null;
        }
        
        base.OnDetach();
    }

    public override void OnDestroyView()
    {
        using (TimeLog.Start( this, nameof( OnDestroyView ) ))
        using ( SystemTrace.Measure( () => "OnDestroyView " + GetType().Name ) )
        {
            // Bindings are disposed while the view still exists, before OnLayoutDestroy and the
            // base teardown; the null check covers a view that never reached OnLayoutCreated.
            _bindingBehavior?.Dispose();

            OnLayoutDestroy();
            base.OnDestroyView();
        }
    }

    protected virtual void OnLayoutDestroy()
    {
    }

    protected virtual void OnLayoutCreated()
    {
        using ( SystemTrace.Measure( () => "OnLayoutCreated " + GetType().Name ) )
        {
            // The base DialogFragment flag governs both back-press and outside-touch cancelation;
            // it is set through the base property to bypass the obsolete override.
            base.Cancelable = IsTouchOutsideCancelable;
            
            ApplyStyles();
            
            // ApplyStyles runs before the binding behavior is created, and Localize runs last on
            // the finished view.
            _bindingBehavior = CreateBindingBehavior();
            Localize( View );
        }
    }

    protected virtual IBindingBehavior CreateBindingBehavior()
    {
        return DroidInfrastructureServices.BindingBehaviorFactory.Create<BaseDialogFragment<TViewModel>, TViewModel>( this );
    }

    protected virtual void ApplyStyles()
    {
    }

    private void OnLayoutResume()
    {
        TrackAnalytic();
    }
    
    private void TrackAnalytic()
    {
        // No screen is recorded while no view model is bound.
        if ( DataContext != null )
        {
            ScreenAnalyticStaticService.TrackScreen( DataContext.AnalyticScreenId );
        }
    }

    public override void OnResume()
    {
        using ( SystemTrace.Measure( () => GetType().Name + ".OnResume" ) )
        {
            base.OnResume();

            // Each resume hides the soft keyboard before the screen view is recorded.
            View.HideKeyboard();

            OnLayoutResume();
        }
    }

    public sealed override void OnCancel( IDialogInterface dialog )
    {
        base.OnCancel( dialog );
        // base.OnCancel always runs first. OnCancel is called for any cancelation of a cancelable
        // dialog, including back presses, and each such cancelation raises TouchedOutside when
        // IsTouchOutsideCancelable is true.
        if ( IsTouchOutsideCancelable )
        {
            OnTouchOutsideClick();
        }
    }

    private void OnTouchOutsideClick()
    {
        TouchedOutside.Raise( null );
    }

    public event EventHandler TouchedOutside;

    protected virtual void CreateBindings( View view, BindingDescriptionSet<BaseDialogFragment<TViewModel>, TViewModel> bindingSet )
    {
    }

    protected virtual void Localize( View view )
    {
    }

    /// <summary>
    /// Matches the Add in the constructor and runs on the finalizer thread when the object is
    /// collected.
    /// </summary>
    ~BaseDialogFragment()
    {
        MemoryMonitorService.Remove();
    }

    public override void OnDestroy()
    {
        _logger.Info( $"OnDestroy for {GetType().Name} {GetHashCode()}" );
        // Disposes the back-stack behavior created in OnCreate before the base destroy runs.
        _obtainBackStackItemBehavior?.Dispose();

        base.OnDestroy();
    }

    LayoutInflater ILayoutInflaterHolder.LayoutInflater => base.LayoutInflater;
}
