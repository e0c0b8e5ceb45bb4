using System;
using Core.Binding.Bindings;
using Core.Binding.Bindings.Target;
using Core.Binding.Interaction;

namespace Mobile.Droid.miriNex.Bindings;

/// <summary>
/// Binds a view model's <see cref="IViewInteraction"/> to an action on the view: each Request of
/// the current interaction runs the action on the target. A new value (or null) replaces the
/// subscription; disposing the binding ends it.
/// </summary>
public class ViewInteractionBinding<TTarget> : TargetBinding<TTarget, object> where TTarget : class
{
    private readonly Action<TTarget> _action;
    private IViewInteraction _viewInteraction;

    public ViewInteractionBinding(TTarget target, Action<TTarget> action) : base(target)
    {
        _action = action;
    }

    public override BindingMode DefaultMode => BindingMode.OneWay;

    protected override void InternalSetValue(object value)
    {
        Unsubscribe();

        _viewInteraction = value as IViewInteraction;

        if (_viewInteraction != null)
        {
            _viewInteraction.Requested += OnRequested;
        }
    }

    private void OnRequested(object sender, EventArgs e)
    {
        TTarget target = Target;

        if (target != null)
        {
            _action(target);
        }
    }

    private void Unsubscribe()
    {
        if (_viewInteraction != null)
        {
            _viewInteraction.Requested -= OnRequested;
            _viewInteraction = null;
        }
    }

    protected override void Dispose(bool isDisposing)
    {
        if (isDisposing)
        {
            Unsubscribe();
        }

        base.Dispose(isDisposing);
    }
}
