/*
 * Gives Android views without their own layout a binding context that binds the view model only
 * while the view is attached to a window. The constructor registers the view with the memory
 * monitor and creates the BindingContext, which lives for the whole object. OnAttachedToWindow
 * makes a new cancellation token and starts Bind, which waits for the view model to initialise,
 * then calls the derived CreateBindings and applies the set. OnDetachedFromWindow clears all
 * bindings, resets the bound flag and cancels the token, so an unfinished Bind stops and the next
 * attach binds again.
 */
using System;
using System.Linq.Expressions;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Core.Binding.BindingContext;
using Core.Tools.Application.Configuration;
using Core.Tools.Application.Instrumentation.Log;
using Log = Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Core.Tools.Performance;
using Mobile.Droid.miriNex.Infrastructure.Views;
using Mobile.Droid.Infrastructure.Views;
using Mobile.Domain.MemoryProfiling;
using Mobile.Domain.TestTools.Performance;
using Mobile.Infrastructure;

namespace Mobile.Droid.miriNex.Views.Controls;

/// <summary>
/// The TView constraint makes the derived view name itself, so Bind can cast this to TView when it
/// builds the typed binding set.
/// </summary>
public abstract class BindableViewWithoutLayout<TView, TViewModel> : View, IBindable<TViewModel>, IBindingContextOwner
    where TView : BindableViewWithoutLayout<TView, TViewModel>, IBindingContextOwner
    where TViewModel : class
{
    private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(BindableViewWithoutLayout<TView, TViewModel>));

    /// <summary>
    /// A new token is created on each attach and cancelled on detach; Bind compares it by reference
    /// to tell whether its own attach period is still current.
    /// </summary>
    private PrivateCancellationToken? _attachedStateCancellationToken;
    /// <summary>
    /// Set before Bind starts and cleared only by Unbind, so repeated attach calls start at most
    /// one Bind per attach period.
    /// </summary>
    private bool _bound;
    private bool _isAttachedToWindow;

    protected BindableViewWithoutLayout(Context context, IAttributeSet attrs = null)
        : base(context, attrs)
    {
        using (SystemTrace.Measure(() => $"{GetType().Name} ctor", loggingMode: SystemTraceLoggingMode.InfoElapsedTime))
        {
            // Balanced by MemoryMonitorService.Remove in the finalizer.
            MemoryMonitorService.Add(this);

            using (Log.TimeLog.Start(this, nameof(BindableViewWithoutLayout<TView, TViewModel>)))
            using (SystemTrace.Measure(() => $"{GetType().Name} {nameof(BindableViewWithoutLayout<TView, TViewModel>)}", loggingMode: SystemTraceLoggingMode.InfoElapsedTime))
            {
                SaveEnabled = true;
                BindingContext = new BindingContext();
                // At this point _isAttachedToWindow is still false, so BindIfNeeded returns at
                // once and binding starts only from OnAttachedToWindow.
                OnInitialized();
            }
        }
    }

    #region IBindable

    public IBindingContext BindingContext { get; }

    /// <summary>
    /// Use it to dynamically change it
    /// </summary>
    [Core.Binding.Attributes.SetToNullAfterBinding]
    public TViewModel DataContext
    {
        // The cast throws if the context holds an object of another type.
        get => (TViewModel)BindingContext.DataContext;
        set => BindingContext.DataContext = value;
    }

    public virtual BindMode Prebind(TViewModel viewModel) => BindMode.Programmatically;

    public void CreateBindings(IBindingSet bindingSet)
    {
        // Any other IBindingSet implementation fails this cast with InvalidCastException;
        // otherwise the call is forwarded to the typed overload that derived views override.
        CreateBindings(((BindingSetWrapper<TView, TViewModel>)bindingSet).BindingSet);
    }

    #endregion

    protected void OnInitialized()
    {
        using (Log.TimeLog.Start(this, nameof(OnInitialized)))
        using (SystemTrace.Measure(() => $"{GetType().Name} {nameof(OnInitialized)}", loggingMode: SystemTraceLoggingMode.InfoElapsedTime))
        {
            BindIfNeeded();
        }
    }

    protected virtual void CreateBindings(BindingDescriptionSet<TView, TViewModel> bindingSet)
    {
    }

    ~BindableViewWithoutLayout()
    {
        MemoryMonitorService.Remove();
    }

    private void BindIfNeeded()
    {
        if (_bound || !_isAttachedToWindow)
            return;

        // The flag is raised before the async Bind runs, so a second BindIfNeeded during the await
        // does not start another bind.
        _bound = true;
        Bind();
    }

    /// <summary>
    /// Example: attach (token A) starts a Bind that awaits; detach cancels A; a new attach creates
    /// token B and starts a second Bind; when the first resumes, A is cancelled and it returns,
    /// leaving B's Bind to create the bindings.
    /// </summary>
    private async void Bind()
    {
        var cancellationToken = _attachedStateCancellationToken;
        if (cancellationToken is { IsCanceled: true })
            return;

        using (SystemTrace.Measure(() => "Bind " + GetType().Name, loggingMode: SystemTraceLoggingMode.InfoElapsedTime))
        {
            cancellationToken = _attachedStateCancellationToken;
            if (cancellationToken is { IsCanceled: true })
                return;

            var bindingSet = new BindingDescriptionSet<TView, TViewModel>((TView)this);

            // Without any token, the method returns and no bindings are created.
            if (cancellationToken == null)
                return;

            await DataContext.AwaitInitializationIfNeededAsync(cancellationToken.PublicToken)
                .HandleCancellation();

            // Checked against the token captured before the await, because detaching cancels the
            // token that was current while the view model was initialising.
            if (cancellationToken.IsCanceled || cancellationToken != _attachedStateCancellationToken)
                return;

            CreateBindings(bindingSet);

            bindingSet.Apply();
        }
    }

    protected sealed override void OnAttachedToWindow()
    {
        base.OnAttachedToWindow();
        // The token must exist before BindIfNeeded, because Bind returns when it finds no token.
        _attachedStateCancellationToken = new PrivateCancellationToken();
        _isAttachedToWindow = true;
        BindIfNeeded();

        // The performance mark is logged only when the build configuration enables test tools.
        if (DroidBuildConfiguration.Instance.ShowTestTools)
        {
            _logger.Info(PerformanceLogMark.CustomViewLoaded);
        }
    }

    protected sealed override void OnDetachedFromWindow()
    {
        base.OnDetachedFromWindow();
        SetOnClickListener(null);
        // Clearing bindings and resetting _bound lets the next attach bind again from scratch.
        Unbind();
        _isAttachedToWindow = false;
        _attachedStateCancellationToken?.Cancel();
    }

    private void Unbind()
    {
        _bound = false;
        BindingContext.ClearAllBindings();
    }
}
