/*
 * Base class for constraint layouts bound to a view model. Inflation, attach and detach tracking,
 * keyboard hiding and the binding context are all handed to a BindableLayoutCore created in the
 * constructor. The core receives the subclass hooks as callbacks: OnBeforeInflate, then
 * ApplyStyles, Localize and OnLayoutReady once the layout is in place, and the attach and detach
 * hooks. Each instance is added to MemoryMonitorService when it is built, and
 * MemoryMonitorService.Remove is called when it is finalized.
 */
using System;
using Android.Content;
using Android.Util;
using Android.Views;
using AndroidX.ConstraintLayout.Widget;
using Core.Binding.BindingContext;
using Mobile.Domain.MemoryProfiling;
using Mobile.Droid.Infrastructure.Views;
using Mobile.Droid.miriNex.CoreBinding.Binding;
using Mobile.Droid.miriNex.CoreBinding.Views;
using Mobile.Droid.miriNex.Infrastructure.Views;

namespace Mobile.Droid.miriNex.Views.Controls;

/// <summary>
/// A constraint layout that inflates its layout (LayoutId) into itself at its InflatePriority through the
/// view action scheduler, then applies styles, localizes, reports OnLayoutReady and binds itself to
/// its DataContext through a binding behavior.
/// </summary>
public abstract class BindableConstraintView<TView, TViewModel> : ConstraintLayout, IBindable<TViewModel>, IInflatePriorityProvider, ILayoutInflaterHolder
    where TView : BindableConstraintView<TView, TViewModel>
    where TViewModel : class
{
    private readonly BindableLayoutCore<TView, TViewModel> _core;

    protected BindableConstraintView(Context context)
        : this(context, null)
    {
    }

    protected BindableConstraintView(Context context, IAttributeSet attributeSet)
        : base(context, attributeSet)
    {
        MemoryMonitorService.Add(this);
        // LayoutId is passed as a lambda, so the subclass override is read when the core asks for
        // it. InflatePriority, however, is read right here in the base constructor, so an override
        // must not rely on subclass fields.
        _core = new((TView)this, () => LayoutId, OnBeforeInflate, () => { ApplyStyles(); Localize(); OnLayoutReady(); },
            OnLayoutAttachedToWindow, OnLayoutDetachedFromWindow);
        _core.ScheduleInflate(InflatePriority);
    }

    protected abstract int LayoutId { get; }

    public virtual InflatePriority InflatePriority => InflatePriority.Normal;

    /// <summary>
    /// When true, a touch on this view while nothing inside it has focus hides the soft keyboard.
    /// </summary>
    protected virtual bool HasHideKeyboardOnTouchIfNotFocusedBehavior => false;

    protected bool IsLayoutInflated => _core.IsLayoutInflated;

    public IBindingContext BindingContext => _core.BindingContext;

    [Core.Binding.Attributes.SetToNullAfterBinding]
    public TViewModel DataContext
    {
        // The cast throws if the binding context holds a data context of another type.
        get => (TViewModel)BindingContext.DataContext;
        set => BindingContext.DataContext = value;
    }

    LayoutInflater ILayoutInflaterHolder.LayoutInflater => LayoutInflater.From(Context);

    public virtual BindMode Prebind(TViewModel viewModel) => BindMode.Normal;

    void IBindable<TViewModel>.CreateBindings(IBindingSet bindingSet)
    {
        // Assumes the framework passes a BindingSetWrapper for the same TView and TViewModel; any
        // other set makes the cast throw.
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

    protected override void OnAttachedToWindow()
    {
        base.OnAttachedToWindow();
        _core.OnAttachedToWindow();
    }

    /// <summary>
    /// Mirrors OnAttachedToWindow: the core is told last on attach and first on detach.
    /// </summary>
    protected override void OnDetachedFromWindow()
    {
        _core.OnDetachedFromWindow();
        base.OnDetachedFromWindow();
    }

    public override bool DispatchTouchEvent(MotionEvent e)
    {
        // Only subclasses that opt in hide the keyboard. The event is dispatched normally either
        // way.
        if (HasHideKeyboardOnTouchIfNotFocusedBehavior)
            _core.HideKeyboardIfNotFocused(e);

        return base.DispatchTouchEvent(e);
    }

    protected override void Dispose(bool disposing)
    {
        // The core is disposed only on an explicit Dispose; the finalizer path leaves it alone.
        if (disposing)
            _core.Dispose();

        base.Dispose(disposing);
    }

    ~BindableConstraintView()
    {
        MemoryMonitorService.Remove();
    }
}
