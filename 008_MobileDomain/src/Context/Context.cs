/*
 * Generic observable value holder. Each instance gets a runtime id that is built into its logger
 * name, and it logs its creation and every real change. On a change it calls OnValueChanged before
 * raising ValueChanged, so subclasses react before outside listeners do.
 */
using System;
using Core.Container;
using Core.Tools.Application.Instrumentation;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Extensions;
using Core.Tools.Threading.Asserts;

namespace Mobile.Domain.Context;

public class Context<T> : IContext<T>
{
    private readonly ILogger _logger;
    private T _value;

    public Context(T value)
    {
        _value = value;
        RuntimeId = RuntimeIdProvider.GenerateId();
        _logger = LoggerFactory.GetClassLogger($"Context<{typeof(T).Name}>#{RuntimeId}");
        _logger.Info($"Create Context with value {value}");
    }

    public long RuntimeId { get; }

    public T Value
    {
        get => _value;
        set
        {
            if (Equals(_value, value))
            {
                return;
            }

            // The old value is kept so that OnValueChanged can receive both the previous and the
            // new value.
            var oldValue = _value;
            _value = value;
            _logger.Info($"Set value {value}");
            OnValueChanged(oldValue, value);
            ValueChanged.Raise();
        }
    }

    public event Action? ValueChanged;

    /// <summary>
    /// Empty hook for subclasses. It runs only when Equals reports a real change.
    /// </summary>
    protected virtual void OnValueChanged(T oldValue, T newValue)
    {
    }
}
