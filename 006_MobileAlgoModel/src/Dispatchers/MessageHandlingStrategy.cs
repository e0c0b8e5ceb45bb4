/*
 * Wraps another exchanger and forwards every call to it. Subscribe also records the handler
 * together with a closure that undoes it. Unsubscribe drops the first record that matches, and
 * Dispose runs whatever closures are still recorded.
 */
using System;
using System.Collections.Generic;
using Mobile.AlgoModel.Messages;

namespace Mobile.AlgoModel.Dispatchers;

/// <summary>
/// The exchanger the algo-thread controllers of one indicator talk through. Everything goes to the
/// indicator's dispatcher; the subscriptions made here are remembered, so Dispose removes those
/// still in place when the indicator goes away.
/// </summary>
public sealed class MessageHandlingStrategy : IMessageExchanger, IDisposable
{
    private readonly IMessageExchanger _dispatcher;
    private readonly List<(Delegate Handler, Action Unsubscribe)> _subscriptions = new();

    public MessageHandlingStrategy(IMessageExchanger dispatcher)
    {
        _dispatcher = dispatcher;
    }

    /// <summary>
    /// Handlers added here go straight to the dispatcher and are not recorded, so Dispose does not
    /// remove them.
    /// </summary>
    public event Action<Message> MessageHandled
    {
        add => _dispatcher.MessageHandled += value;
        remove => _dispatcher.MessageHandled -= value;
    }

    public void Subscribe<T>(Action<T> handler) where T : Message
    {
        _dispatcher.Subscribe(handler);
        // The closure captures the typed handler, which lets Dispose call the generic Unsubscribe
        // without knowing T.
        _subscriptions.Add((handler, () => _dispatcher.Unsubscribe(handler)));
    }

    public void Unsubscribe<T>(Action<T> handler) where T : Message
    {
        // Only the first match is removed. A handler subscribed twice has two records, so one
        // Unsubscribe leaves one of them for Dispose. The call is forwarded to the dispatcher even
        // when no record matches.
        var index = _subscriptions.FindIndex(subscription => Equals(subscription.Handler, handler));
        if (index >= 0)
        {
            _subscriptions.RemoveAt(index);
        }

        _dispatcher.Unsubscribe(handler);
    }

    public void SendMessage(Message message)
    {
        _dispatcher.SendMessage(message);
    }

    public void SendMessageWithResponse<TRequestMessage, TResponseMessage>(TRequestMessage requestMessage,
        Func<TResponseMessage, bool> predicate = null)
        where TRequestMessage : Message
        where TResponseMessage : Message
    {
        _dispatcher.SendMessageWithResponse(requestMessage, predicate);
    }

    public void HandleMessage(Message message)
    {
        _dispatcher.HandleMessage(message);
    }

    public void Dispose()
    {
        // The loop runs over a copy of the list, so the list cannot change underneath it.
        foreach (var (_, unsubscribe) in _subscriptions.ToArray())
        {
            unsubscribe();
        }

        // Clearing the list means a second Dispose does nothing.
        _subscriptions.Clear();
    }
}
