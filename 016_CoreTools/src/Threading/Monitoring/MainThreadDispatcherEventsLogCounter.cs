/*
 * Registers a singleton event log counter bound to the main thread dispatcher and named after this
 * class.
 */
using Core.Container;
using Core.Tools.Threading.Dispatcher;

namespace Core.Tools.Threading.Monitoring;

[Export(InstanceKind.Singleton)]
public sealed class MainThreadDispatcherEventsLogCounter(IMainThreadDispatcher mainThreadDispatcher)
    : DispatcherEventsLogCounter(mainThreadDispatcher, nameof(MainThreadDispatcherEventsLogCounter));
