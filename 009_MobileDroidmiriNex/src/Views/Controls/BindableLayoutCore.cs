using System;
using System.Collections.Generic;
using Android.Views;
using Core.Tools.Cancellation;
using Mobile.Droid.Infrastructure;
using Mobile.Droid.Infrastructure.Views;
using Mobile.Droid.miriNex.CoreBinding.Binding;
using Mobile.Droid.miriNex.CoreBinding.Views;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Infrastructure.Views;

namespace Mobile.Droid.miriNex.Views.Controls;

/// <summary>
/// What BindableView and BindableConstraintView share: inflates the view's layout into it at its InflatePriority
/// through the view action scheduler between the view's hooks, binds the view to its DataContext through a binding
/// behavior, and tells the view when its inflated layout is attached to or detached from the window.
/// </summary>
internal sealed class BindableLayoutCore<TView, TViewModel>(TView view, Func<int> layoutId, Action beforeInflate,
    Action afterInflate, Action layoutAttached, Action layoutDetached)
    where TView : ViewGroup, IBindable<TViewModel>, ILayoutInflaterHolder
    where TViewModel : class
{
    private readonly PrivateCancellationToken _inflateCancellationToken = new();
    private IBindingBehavior _bindingBehavior;
    private bool _isAttachedToWindow;
    private Action _layoutInflated;

    public AndroidBindingContext BindingContext { get; } = new(view);

    public bool IsLayoutInflated { get; private set; }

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

    public void ScheduleInflate(InflatePriority priority)
    {
        IViewActionScheduler scheduler = DroidInfrastructureServices.ViewActionScheduler;

        if (scheduler is null || priority == InflatePriority.Now)
            Inflate();
        else if (NestedInflation.Pending is { } pending)
            pending.Add(Inflate);
        else
            scheduler.InvokeOrSchedule(Inflate, $"{view.GetType().Name}.{nameof(Inflate)}", priority, _inflateCancellationToken.PublicToken);
    }

    private void Inflate()
    {
        if (IsLayoutInflated || _inflateCancellationToken.IsCanceled)
            return;

        beforeInflate();
        // Bindable views inside the layout inflate with it, before this view's hooks read them.
        var outer = NestedInflation.Pending;
        List<Action> nested = NestedInflation.Pending = [];
        try
        {
            BindingContext.BindingInflate(layoutId(), view, true);
        }
        finally
        {
            NestedInflation.Pending = outer;
        }
        nested.ForEach(inflate => inflate());
        IsLayoutInflated = true;
        afterInflate();

        var layoutInflated = _layoutInflated;
        _layoutInflated = null;
        layoutInflated?.Invoke();

        _bindingBehavior = DroidInfrastructureServices.BindingBehaviorFactory.Create<TView, TViewModel>(view);

        if (_isAttachedToWindow)
            layoutAttached();
    }

    public void OnAttachedToWindow()
    {
        _isAttachedToWindow = true;

        if (IsLayoutInflated)
            layoutAttached();
    }

    public void OnDetachedFromWindow()
    {
        if (IsLayoutInflated)
            layoutDetached();

        _isAttachedToWindow = false;
    }

    /// <summary>
    /// Hides the soft keyboard on a touch down while nothing inside the view has focus.
    /// </summary>
    public void HideKeyboardIfNotFocused(MotionEvent e)
    {
        if (e?.Action == MotionEventActions.Down && view.FindFocus() is null)
            (view.Context as Android.App.Activity)?.CurrentFocus.HideKeyboard();
    }

    public void Dispose()
    {
        _inflateCancellationToken.Cancel();
        _bindingBehavior?.Dispose();
        _bindingBehavior = null;
    }
}

/// <summary>
/// The inflations that bindable views inside a layout being inflated on this thread asked for.
/// </summary>
internal static class NestedInflation
{
    [ThreadStatic]
    public static List<Action> Pending;
}
