/*
 * Tracks a flag for a special connection loss and raises ValueChanged when it flips. The flag
 * starts true if the server isn't authenticated at construction. It turns true again when the app
 * comes to the foreground while unauthenticated, and false on each server authentication. Losing
 * the connection while in the foreground does not by itself set it.
 */
using System;
using Core.Container;
using Core.Tools.Extensions;
using Mobile.Domain.Connection;
using Mobile.Infrastructure.Application.States;

namespace Mobile.Infrastructure.Connection {
  [Export (InstanceKind.Singleton, typeof (ISpecialConnectionLossProvider))]
  public class SpecialConnectionLossProvider : ISpecialConnectionLossProvider, IDisposable {
    readonly IForegroundApplicationState _foregroundApplicationState;
    readonly IServerConnectionStatusProvider _serverConnectionStatusProvider;
    bool _value;

    public event Action? ValueChanged;

    public SpecialConnectionLossProvider (IForegroundApplicationState foregroundApplicationState, IServerConnectionStatusProvider serverConnectionStatusProvider) {
      _foregroundApplicationState = foregroundApplicationState;
      _serverConnectionStatusProvider = serverConnectionStatusProvider;

      Value = _serverConnectionStatusProvider.State != ServerConnectionState.Authenticated;

      _serverConnectionStatusProvider.Authenticated += OnAuthenticated;
      _foregroundApplicationState.Activated         += OnForegroundApplicationStateActivated;
    }

    public bool Value {
      get => _value;

      // Equal assignments are ignored, so ValueChanged fires only on a real change; for example,
      // two activations while unauthenticated raise it once.
      private set {
        if (_value == value) return;

        _value = value;

        ValueChanged.Raise ();
      }
    }

    void OnAuthenticated (AuthenticatedArgs _) {
      Value = false;
    }

    void OnForegroundApplicationStateActivated () {
      if (_serverConnectionStatusProvider.State != ServerConnectionState.Authenticated) { Value = true; }
    }

    public void Dispose () {
      _serverConnectionStatusProvider.Authenticated -= OnAuthenticated;
      _foregroundApplicationState.Activated         -= OnForegroundApplicationStateActivated;
    }
  }
}
