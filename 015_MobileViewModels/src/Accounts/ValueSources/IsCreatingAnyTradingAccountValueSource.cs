/*
 * Tracks whether a demo or a live account is being created, from the two creation controllers'
 * events. Started sets that kind's flag, and Failed or Succeeded clears it. Value is true while
 * either flag is set. Every event goes through SetState, which updates the flag under a lock and
 * notifies both listener kinds only when the combined value actually flips. Dispose removes all
 * six handlers.
 */
using System;
using Core.Container;
using Core.Tools.Extensions;
using Mobile.Domain.Account;
using Mobile.Domain.Application.Events;
using Mobile.Domain.ValueSources;

namespace Mobile.ViewModels.Accounts.ValueSources;

/// <summary>
/// Follows both account creation controllers: a creation counts from its Started event until its
/// Failed or Succeeded event. The value is true while at least one creation runs.
/// </summary>
[Export(InstanceKind.Singleton, typeof(IIsCreatingAnyTradingAccountValueSource))]
public class IsCreatingAnyTradingAccountValueSource : IIsCreatingAnyTradingAccountValueSource
{
    private readonly ICreateDemoTraderAccountController _createDemoTraderAccountController;
    private readonly ICreateLiveTraderAccountController _createLiveTraderAccountController;
    /// <summary>
    /// Listener-style subscribers, notified after the Invalidated event subscribers.
    /// </summary>
    private readonly Event<IInvalidatedEventListener> _invalidatedEvent = new();
    /// <summary>
    /// Guards both flags, so Value and SetState always see them as a consistent pair.
    /// </summary>
    private readonly object _sync = new();
    /// <summary>
    /// Set between a demo creation's Started and its Failed or Succeeded event.
    /// </summary>
    private bool _isCreatingDemoAccount;
    private bool _isCreatingLiveAccount;

    public IsCreatingAnyTradingAccountValueSource(ICreateDemoTraderAccountController createDemoTraderAccountController,
        ICreateLiveTraderAccountController createLiveTraderAccountController)
    {
        _createDemoTraderAccountController = createDemoTraderAccountController;
        _createLiveTraderAccountController = createLiveTraderAccountController;

        _createDemoTraderAccountController.Started += OnDemoStarted;
        _createDemoTraderAccountController.Failed += OnDemoFailed;
        _createDemoTraderAccountController.Succeeded += OnDemoSucceeded;
        _createLiveTraderAccountController.Started += OnLiveStarted;
        _createLiveTraderAccountController.Failed += OnLiveFailed;
        _createLiveTraderAccountController.Succeeded += OnLiveSucceeded;
    }

    /// <summary>
    /// Only the combined value is exposed; callers cannot tell which kind is running.
    /// </summary>
    public bool Value
    {
        get
        {
            lock (_sync)
            {
                return _isCreatingDemoAccount || _isCreatingLiveAccount;
            }
        }
    }

    public IEvent<IInvalidatedEventListener> InvalidatedEvent => _invalidatedEvent;

    public event Action? Invalidated;

    private void OnDemoStarted() => SetState(isDemo: true, isCreating: true);

    private void OnDemoFailed(CreateAccountError error) => SetState(isDemo: true, isCreating: false);

    private void OnDemoSucceeded(AccountCreatedArgs args) => SetState(isDemo: true, isCreating: false);

    private void OnLiveStarted() => SetState(isDemo: false, isCreating: true);

    private void OnLiveFailed(CreateAccountError error) => SetState(isDemo: false, isCreating: false);

    private void OnLiveSucceeded(AccountCreatedArgs args) => SetState(isDemo: false, isCreating: false);

    /// <summary>
    /// The old and new combined values are compared under the lock, but notification happens
    /// outside it, so a handler reading Value does not run while the lock is held. For example,
    /// with a demo creation running, a live Started keeps Value true and notifies no one; when the
    /// demo succeeds Value stays true, and only the later live Failed turns it false and notifies.
    /// A repeated Started changes nothing.
    /// </summary>
    private void SetState(bool isDemo, bool isCreating)
    {
        bool changed;
        lock (_sync)
        {
            var oldValue = _isCreatingDemoAccount || _isCreatingLiveAccount;
            if (isDemo)
                _isCreatingDemoAccount = isCreating;
            else
                _isCreatingLiveAccount = isCreating;

            changed = oldValue != (_isCreatingDemoAccount || _isCreatingLiveAccount);
        }

        // Both notification paths fire, Invalidated first and then each listener.
        if (changed)
        {
            Invalidated.Raise();
            _invalidatedEvent.ForEachListener(static l => l.OnInvalidated());
        }
    }

    /// <summary>
    /// Only unsubscribes; the flags keep their last values, and existing listeners are not removed.
    /// </summary>
    public void Dispose()
    {
        _createDemoTraderAccountController.Started -= OnDemoStarted;
        _createDemoTraderAccountController.Failed -= OnDemoFailed;
        _createDemoTraderAccountController.Succeeded -= OnDemoSucceeded;
        _createLiveTraderAccountController.Started -= OnLiveStarted;
        _createLiveTraderAccountController.Failed -= OnLiveFailed;
        _createLiveTraderAccountController.Succeeded -= OnLiveSucceeded;
    }
}
