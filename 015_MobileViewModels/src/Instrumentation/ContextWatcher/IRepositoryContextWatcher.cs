/*
 * A disposable watcher that exposes an item context and an event with no arguments for when the
 * item is not found.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Mobile.Domain.Context;

namespace Mobile.ViewModels.Instrumentation.ContextWatcher
{
    public interface IRepositoryContextWatcher<T> : IDisposable
    {
        IContext<T> Context { get; }
        event Action ItemNotFound;
    }
}
