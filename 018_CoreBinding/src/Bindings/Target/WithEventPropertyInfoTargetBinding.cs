/*
 * Both change sources end in OnTargetChanged, which reads the property by reflection and passes
 * the value to FireValueChanged. Handlers are added in SubscribeToEvents and removed in Dispose,
 * with fields kept so that removal can find them.
 */
using System.ComponentModel;
using System.Reflection;
using Core.Binding.Bindings;

namespace Core.Binding.Bindings.Target;

/// <summary>
/// Property binding that also reports changes made on the target: through an event named
/// "{Property}Changed" when the target has one, else through INotifyPropertyChanged when the target
/// implements it. Without either the binding is one-way.
/// </summary>
public class WithEventPropertyInfoTargetBinding : PropertyInfoTargetBinding
{
    private EventInfo _changedEvent;
    private Delegate _changedHandler;
    private INotifyPropertyChanged _notifyingTarget;

    public WithEventPropertyInfoTargetBinding(object target, PropertyInfo targetPropertyInfo)
        : base(target, targetPropertyInfo)
    {
    }

    public override BindingMode DefaultMode
        => FindChangedEvent(Target) != null || Target is INotifyPropertyChanged ? BindingMode.TwoWay : BindingMode.OneWay;

    public override void SubscribeToEvents()
    {
        var target = Target;
        // Subscribes at most once, and does nothing while Target is null.
        if (target == null || _changedHandler != null || _notifyingTarget != null)
            return;

        var changedEvent = FindChangedEvent(target);
        if (changedEvent != null)
        {
            _changedEvent = changedEvent;
            _changedHandler = EventHandlerFactory.Create(changedEvent.EventHandlerType, OnTargetChanged);
            changedEvent.AddEventHandler(target, _changedHandler);
            // The named event takes precedence and PropertyChanged is not also subscribed, so each
            // change is reported once.
            return;
        }

        if (target is INotifyPropertyChanged notifyingTarget)
        {
            _notifyingTarget = notifyingTarget;
            notifyingTarget.PropertyChanged += OnTargetPropertyChanged;
        }
    }

    private EventInfo FindChangedEvent(object target)
    {
        if (target == null)
            return null;

        var changedEvent = target.GetType().GetEvent(TargetPropertyInfo.Name + "Changed", BindingFlags.Instance | BindingFlags.Public);
        // An event whose handler type EventHandlerFactory cannot build is treated as absent, so
        // INotifyPropertyChanged is tried next.
        return changedEvent != null && EventHandlerFactory.CanCreate(changedEvent.EventHandlerType) ? changedEvent : null;
    }

    private void OnTargetPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        // A null or empty property name means all properties may have changed, so it is reported
        // too.
        if (string.IsNullOrEmpty(e.PropertyName) || e.PropertyName == TargetPropertyInfo.Name)
            OnTargetChanged();
    }

    private void OnTargetChanged()
    {
        var target = Target;
        // A write-only property cannot report a value, so its changes are ignored.
        if (target == null || !TargetPropertyInfo.CanRead)
            return;

        FireValueChanged(TargetPropertyInfo.GetValue(target));
    }

    protected override void Dispose(bool isDisposing)
    {
        if (isDisposing)
        {
            var target = Target;
            // The named event can be removed only while Target is still available; otherwise only
            // the references are dropped.
            if (target != null && _changedEvent != null)
                _changedEvent.RemoveEventHandler(target, _changedHandler);

            if (_notifyingTarget != null)
                _notifyingTarget.PropertyChanged -= OnTargetPropertyChanged;

            _changedEvent = null;
            _changedHandler = null;
            _notifyingTarget = null;
        }

        base.Dispose(isDisposing);
    }
}
