/*
 * Delivers every incoming message to the callbacks whose registered type the message's runtime
 * type can be assigned to. RegisterCallback stores each callback under its message type with a
 * wrapper that casts the object back to that type, so publishing needs no generics.
 * PublishResponse gathers the matching wrappers under the lock and calls them after releasing it,
 * so a callback can register or unregister others without changing the dictionary during
 * enumeration. UnregisterCallback removes one matching registration and drops the type's list once
 * it is empty.
 */
using System.Collections.Generic;
using Core.Tools.Application.Instrumentation.Log;

namespace Mobile.Infrastructure.Server.Connections;

/// <summary>
/// One publisher per connection. Callbacks are kept per message type in registration order; a
/// callback registered for a base type or interface also receives the derived messages. A callback
/// that throws is logged and does not stop the others.
/// </summary>
[Export(InstanceKind.Transient, typeof(IResponsePublisher))]
public class ResponsePublisher : IResponsePublisher
{
    private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(ResponsePublisher));

    /// <summary>
    /// The original delegate is kept only so UnregisterCallback can find the entry by equality; the
    /// Invoke wrapper is what publishing calls.
    /// </summary>
    private readonly Dictionary<Type, List<(Delegate Callback, Action<object, string> Invoke)>> _callbacks = new();
    private readonly object _lock = new();

    public void RegisterCallback<TResponse>(Action<TResponse, string> callback)
    {
        lock (_lock)
        {
            if (!_callbacks.TryGetValue(typeof(TResponse), out var list))
            {
                list = new List<(Delegate, Action<object, string>)>();
                _callbacks[typeof(TResponse)] = list;
            }

            // The same callback registered twice is stored twice and is then called twice for each
            // message.
            list.Add((callback, (response, cmdId) => callback((TResponse)response, cmdId)));
        }
    }

    public void UnregisterCallback<TResponse>(Action<TResponse, string> callback)
    {
        lock (_lock)
        {
            if (_callbacks.TryGetValue(typeof(TResponse), out var list))
            {
                // Only the first equal entry is removed, so a callback registered twice needs two
                // unregister calls.
                var index = list.FindIndex(entry => Equals(entry.Callback, callback));
                if (index >= 0)
                {
                    list.RemoveAt(index);
                }

                if (list.Count == 0)
                {
                    _callbacks.Remove(typeof(TResponse));
                }
            }
        }
    }

    public void PublishResponse(object responseOrEvent, string cmdId)
    {
        if (responseOrEvent == null)
        {
            return;
        }

        var responseType = responseOrEvent.GetType();
        var targets = new List<Action<object, string>>();
        lock (_lock)
        {
            foreach (var pair in _callbacks)
            {
                // Example: a callback on an interface the message implements, or on object,
                // matches; a callback on a type derived from the message's type does not.
                if (pair.Key.IsAssignableFrom(responseType))
                {
                    foreach (var entry in pair.Value)
                    {
                        targets.Add(entry.Invoke);
                    }
                }
            }
        }

        foreach (var invoke in targets)
        {
            try
            {
                // A null command id reaches callbacks as an empty string.
                invoke(responseOrEvent, cmdId ?? string.Empty);
            }
            catch (Exception e)
            {
                _logger.Error(e, $"Callback for {responseType.Name} failed");
            }
        }
    }
}
