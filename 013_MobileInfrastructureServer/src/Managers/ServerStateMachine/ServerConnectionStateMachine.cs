/*
 * Runs the server connection states one at a time. Each move requested through the transition
 * object arrives in OnMovedToState. There it is dropped if its Name matches the current state,
 * queued if a transition is already running, or otherwise entered: StateChanged is raised, the old
 * state exits and the new one enters. After Enter, entering a Disconnected or Authenticated state
 * raises the matching event, and queued moves are then replayed in order. All of this runs under
 * main-thread assertions, and the single flag _isStateProcessing keeps a move made from Exit,
 * Enter or an event handler from running inside the current one.
 */
using System;
using System.Collections.Generic;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Extensions;
using Core.Tools.Threading.Asserts;
using Mobile.Domain.Connection;
using Mobile.Infrastructure.Server.Managers.ServerStateMachine.States;

namespace Mobile.Infrastructure.Server.Managers.ServerStateMachine;

[Export(typeof(IServerConnectionStateMachine))]
public class ServerConnectionStateMachine : IServerConnectionStateMachine
{
    private static readonly ILogger _logger =
        LoggerFactory.GetClassLogger($"{nameof(ServerConnectionStateMachine)}");

    private readonly IServerConnectionStateTransition _serverConnectionStateTransition;
    /// <summary>
    /// True while StateChanged is raised and inside ProcessState. A move requested from Exit, Enter or an event handler is
    /// queued instead of run.
    /// </summary>
    private bool _isStateProcessing;
    /// <summary>
    /// Starts as DummyInitialState, so the first Exit does nothing and ConnectionState reports
    /// Disconnected before any move.
    /// </summary>
    private IServerConnectionState _state;

    /// <summary>
    /// Moves requested while a transition runs, in request order; ProcessStatesQueue replays them.
    /// </summary>
    private readonly List<IServerConnectionState> _statesProcessingQueue =
        new List<IServerConnectionState>();

    public ServerConnectionStateMachine(IServerConnectionStateTransition serverConnectionStateTransition)
    {
        ThreadAssert.IsMain();

        _serverConnectionStateTransition = serverConnectionStateTransition;
        // Every MoveTo call on the transition object ends up in OnMovedToState.
        _serverConnectionStateTransition.MovedToState += OnMovedToState;

        _state = new DummyInitialState();
    }

    public event Action<DisconnectReason> Disconnected;

    public event Action Authenticated;
    public event Action AuthenticationTimeoutNeedReconnection;
    public event Action<IServerConnectionState, IServerConnectionState> StateChanged;

    public void Restart()
    {
        _logger.Info(nameof(Restart));

        // The forced disconnect goes through the transition object like any other move, so it is
        // queued if a transition is already running.
        _serverConnectionStateTransition.MoveToDisconnectedState(DisconnectReason.Forced);
    }

    public ServerConnectionState ConnectionState
    {
        get
        {
            ThreadAssert.IsMain();
            return _state.ConnectionState;
        }
    }

    private void OnMovedToState(IServerConnectionState newState)
    {
        ThreadAssert.IsMain();

        // If the current state object is still in the queue, it is removed so the replay does not
        // enter it again.
        if (_statesProcessingQueue.Contains(_state))
        {
            _statesProcessingQueue.Remove(_state);
        }

        // States are compared by Name, not by reference, so a new object whose Name matches the
        // current state is discarded, whatever data it carries.
        if (_state.Name == newState.Name)
        {
            _logger.Info($"We are already in {newState.Name}, no need to move");
            return; //No state changes
        }

        if (_isStateProcessing)
        {
            _statesProcessingQueue.Add(newState);
            _logger.Info("We are already processing the state transition, skipping");

            return; //We can't process the state transition because we are already processing something, so we enqueue it
        }

        _isStateProcessing = true;
        // StateChanged is raised with the old and new state before Exit and Enter, while the flag
        // is set, so moves its handlers request are queued.
        StateChanged?.Invoke(_state, newState);

        ProcessState(newState);

        // On this early return the queued moves stay in the list. They are replayed only when a
        // later OnMovedToState call gets through to ProcessStatesQueue.
        if (newState is ServerDisconnectedState serverDisconnectedState &&
            (serverDisconnectedState.DisconnectReason == DisconnectReason.AuthenticationException ||
             serverDisconnectedState.DisconnectReason == DisconnectReason.UnknownTraderAccount))
        {
            return; // Just wait to try again
        }

        ProcessStatesQueue();
    }

    private void ProcessState(IServerConnectionState newState)
    {
        _isStateProcessing = true;
        var oldState = _state;
        _logger.Info($"Start transition {oldState.Name} -> {newState.Name}");

        // Exit runs while _state is still the old state. Enter runs after the swap, so during
        // Enter ConnectionState already reports the new state.
        oldState.Exit();
        _state = newState;

        _logger.Info($"{newState.Name}.Enter() started");
        newState.Enter();

        _logger.Info($"{newState.Name}.Enter() executed");

        StateMachineOnConnectionStateChanged();

        _logger.Info($"Moved from {oldState.Name} to {newState.Name}");

        // The flag is cleared only after Enter and the events; if Exit, Enter or a handler throws,
        // it stays set and later moves are queued.
        _isStateProcessing = false;
    }

    private void ProcessStatesQueue()
    {
        // The list is copied and cleared before the replay, because each replay can add to it.
        // Example: with [A, B] queued, if A's Enter requests C, then C is queued and replayed at
        // the end of A's own transition, before B.
        var items = _statesProcessingQueue.ToArray();
        _statesProcessingQueue.Clear();

        foreach (var item in items)
        {
            OnMovedToState(item);
        }
    }

    private void StateMachineOnConnectionStateChanged()
    {
        switch (_state.ConnectionState)
        {
            case ServerConnectionState.Disconnected:
                // DummyInitialState also reports Disconnected but is not a
                // ServerDisconnectedState, so no event is raised for it.
                if (_state is not ServerDisconnectedState serverDisconnectedState)
                {
                    break;
                }

                var disconnectReason = serverDisconnectedState.DisconnectReason;
                if (disconnectReason == DisconnectReason.AuthenticationTimeout)
                {
                    // An authentication timeout raises this extra event first; Disconnected is
                    // still raised after it.
                    AuthenticationTimeoutNeedReconnection.Raise();
                }

                Disconnected.Raise(disconnectReason);
                _logger.Info($"{nameof(Disconnected)} raised");
                break;

            // Any other ConnectionState value raises nothing.
            case ServerConnectionState.Authenticated:
                Authenticated.Raise();
                _logger.Info($"{nameof(Authenticated)} raised");
                break;
        }
    }

    public void Dispose()
    {
        ThreadAssert.IsMain();

        // Only detaches from the transition object; the current state's Exit is not called.
        _serverConnectionStateTransition.MovedToState -= OnMovedToState;
    }
}
