using System;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using Core.Binding.BindingContext;
using Core.Tools.Cancellation;
using Mobile.Domain.MemoryProfiling;
using Mobile.Droid.Infrastructure;
using Mobile.Droid.Infrastructure.Views;
using Mobile.Droid.miriNex.CoreBinding.Binding;
using Mobile.Droid.miriNex.CoreBinding.Views;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Infrastructure.Views;

namespace Mobile.Droid.miriNex.Views.Controls;

/// <summary>
/// A custom view that inflates its layout (LayoutId) into itself at its InflatePriority through the
/// view action scheduler, then applies styles, localizes, reports OnLayoutReady and binds itself to
/// its DataContext through a binding behavior.
/// </summary>
public abstract class BindableView<TView, TViewModel> : FrameLayout, IBindable<TViewModel>, IInflatePriorityProvider, ILayoutInflaterHolder
    where TView : BindableView<TView, TViewModel>
    where TViewModel : class
{
    private readonly AndroidBindingContext _bindingContext;
    private readonly PrivateCancellationToken _inflateCancellationToken = new();
    private IBindingBehavior _bindingBehavior;
    private bool _isAttachedToWindow;

    protected BindableView(Context context, IAttributeSet attributeSet)
        : base(context, attributeSet)
    {
        MemoryMonitorService.Add(this);
        _bindingContext = new AndroidBindingContext(this);
        ScheduleInflate();
    }

    protected abstract int LayoutId { get; }

    protected virtual InflatePriority InflatePriority => InflatePriority.Normal;

    InflatePriority IInflatePriorityProvider.InflatePriority => InflatePriority;

    /// <summary>
    /// When true, a touch on this view while nothing inside it has focus hides the soft keyboard.
    /// </summary>
    protected virtual bool HasHideKeyboardOnTouchIfNotFocusedBehavior => false;

    protected bool IsLayoutInflated { get; private set; }

    private Action _layoutInflated;

    /// <summary>
    /// Raised once the layout has been inflated; a handler added after that runs at once.
    /// </summary>
    public event Action LayoutInflated
    {
        add
        {
            if (IsLayoutInflated)
                value?.Invoke();
            else
                _layoutInflated += value;
        }
        remove => _layoutInflated -= value;
    }

    public IBindingContext BindingContext => _bindingContext;

    [Core.Binding.Attributes.SetToNullAfterBinding]
    public TViewModel DataContext
    {
        get => (TViewModel)BindingContext.DataContext;
        set => BindingContext.DataContext = value;
    }

    LayoutInflater ILayoutInflaterHolder.LayoutInflater => LayoutInflater.From(Context);

    public virtual BindMode Prebind(TViewModel viewModel) => BindMode.Normal;

    void IBindable<TViewModel>.CreateBindings(IBindingSet bindingSet)
    {
        CreateBindings(((BindingSetWrapper<TView, TViewModel>)bindingSet).BindingSet);
    }

    protected virtual void CreateBindings(BindingDescriptionSet<TView, TViewModel> bindingSet)
    {
    }

    protected virtual void OnBeforeInflate()
    {
    }

    protected virtual void ApplyStyles()
    {
    }

    protected virtual void Localize()
    {
    }

    protected virtual void OnLayoutReady()
    {
    }

    protected virtual void OnLayoutAttachedToWindow()
    {
    }

    protected virtual void OnLayoutDetachedFromWindow()
    {
    }

    private void ScheduleInflate()
    {
        IViewActionScheduler scheduler = DroidInfrastructureServices.ViewActionScheduler;

        if (scheduler is null || InflatePriority == InflatePriority.Now)
        {
            Inflate();
            return;
        }

        scheduler.InvokeOrSchedule(Inflate, $"{GetType().Name}.{nameof(Inflate)}", InflatePriority, _inflateCancellationToken.PublicToken);
    }

    private void Inflate()
    {
        if (IsLayoutInflated || _inflateCancellationToken.IsCanceled)
        {
            return;
        }

        OnBeforeInflate();
        _bindingContext.BindingInflate(LayoutId, this, true);
        IsLayoutInflated = true;

        ApplyStyles();
        Localize();
        OnLayoutReady();

        var layoutInflated = _layoutInflated;
        _layoutInflated = null;
        layoutInflated?.Invoke();

        _bindingBehavior = DroidInfrastructureServices.BindingBehaviorFactory.Create<TView, TViewModel>((TView)this);

        if (_isAttachedToWindow)
        {
            OnLayoutAttachedToWindow();
        }
    }

    protected override void OnAttachedToWindow()
    {
        base.OnAttachedToWindow();
        _isAttachedToWindow = true;

        if (IsLayoutInflated)
        {
            OnLayoutAttachedToWindow();
        }
    }

    protected override void OnDetachedFromWindow()
    {
        if (IsLayoutInflated)
        {
            OnLayoutDetachedFromWindow();
        }

        _isAttachedToWindow = false;
        base.OnDetachedFromWindow();
    }

    public override bool DispatchTouchEvent(MotionEvent e)
    {
        if (HasHideKeyboardOnTouchIfNotFocusedBehavior && e?.Action == MotionEventActions.Down && FindFocus() is null)
        {
            (Context as Android.App.Activity)?.CurrentFocus.HideKeyboard();
        }

        return base.DispatchTouchEvent(e);
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            _inflateCancellationToken.Cancel();
            _bindingBehavior?.Dispose();
            _bindingBehavior = null;
        }

        base.Dispose(disposing);
    }

    ~BindableView()
    {
        MemoryMonitorService.Remove();
    }
}
