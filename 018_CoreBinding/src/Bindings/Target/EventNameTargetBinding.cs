/*
 * Binds an event on the target to a command from the source. The constructor builds a handler
 * matching the event's delegate type and attaches it at once. SetValue only stores the command.
 * Raising the event runs the stored command when it exists and CanExecute is true. Dispose
 * detaches the handler while the target is still alive.
 */
using System.Reflection;
using Core.Binding.Bindings;
using Core.Binding.Core;

namespace Core.Binding.Bindings.Target;

/// <summary>
/// Binds an event of the target to a command of the source: when the event is raised, the command
/// runs if it can execute.
/// </summary>
internal sealed class EventNameTargetBinding : TargetBinding
{
    private readonly EventInfo _eventInfo;
    private Delegate _handler;
    private IMobileCommand _command;

    public EventNameTargetBinding(object target, EventInfo eventInfo) : base(target)
    {
        _eventInfo = eventInfo;
        // Kept so Dispose can remove this same delegate instance.
        _handler = EventHandlerFactory.Create(eventInfo.EventHandlerType, OnEvent);
        eventInfo.AddEventHandler(target, _handler);
    }

    public override Type TargetType => typeof(IMobileCommand);

    public override BindingMode DefaultMode => BindingMode.OneWay;

    public override void SetValue(object value)
    {
        // Any value that is not an IMobileCommand, null included, clears the command, so the event
        // then does nothing.
        _command = value as IMobileCommand;
    }

    private void OnEvent()
    {
        // Read once, so the command that is checked is the one that is executed.
        var command = _command;
        if (command != null && command.CanExecute())
            command.Execute();
    }

    protected override void Dispose(bool isDisposing)
    {
        if (isDisposing && _handler != null)
        {
            // The target is held weakly; once it is collected, the handler is simply dropped.
            var target = Target;
            if (target != null)
                _eventInfo.RemoveEventHandler(target, _handler);
            _handler = null;
            _command = null;
        }

        base.Dispose(isDisposing);
    }
}
