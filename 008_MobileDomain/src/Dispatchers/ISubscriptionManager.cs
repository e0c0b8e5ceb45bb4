/*
 * Keeps callback wrappers per message type: add and remove them by type, and list all callbacks
 * for a message type; the manager is disposable.
 */
using System;
using System.Collections.Generic;
using Core.Tools;
using Core.Tools.Callbacks;

namespace Mobile.Domain.Dispatchers
{
    public interface ISubscriptionManager : IDisposable
    {
        void AddCallback(Type type, ICallbackWrapper callbackWrapper);
        void RemoveCallback(Type type, ICallbackWrapper callbackWrapper);
        IEnumerable<ICallbackWrapper> GetCallbacks(Type messageType);
    }
}
