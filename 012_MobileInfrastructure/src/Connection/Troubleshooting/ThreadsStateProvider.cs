/*
 * Supplies thread timing state for troubleshooting. The daemon, and with it its timer, is created
 * only on the first GetState, and each call wraps the same live array in a new ThreadListState.
 */
using System;
using Core.Container;
using Mobile.Domain.Application;

namespace Mobile.Infrastructure.Connection.Troubleshooting {

  [Export (InstanceKind.Singleton, typeof (ITroubleshootingServiceStateProvider))]
  public class ThreadsStateProvider: ITroubleshootingServiceStateProvider {
    readonly Lazy<ThreadsStateDaemon> _mainThreadStateDaemonLazy;

    public ThreadsStateProvider (Lazy<ThreadsStateDaemon> mainThreadStateDaemonLazy) {
      _mainThreadStateDaemonLazy = mainThreadStateDaemonLazy;
    }

    public IServiceState GetState () => new ThreadListState {
      States = _mainThreadStateDaemonLazy.Value.ThreadsState
    };
  }
}
