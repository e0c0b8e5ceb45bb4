/*
 * Exposes an exchanger whose behaviour is delegated to a state object that moves through request,
 * success, failure, disconnection and disposal. The facade comes from the supplied factory and
 * provides the initial state. Each facade event maps to one transition: the current state returns
 * its successor, which goes through the State setter. Construction requests an exchanger right
 * away. Dispose unhooks the facade events and disposes the facade before moving to the disposed
 * state.
 */
using Mobile.Domain.Application.Events;
using Mobile.Domain.Promises;
using Mobile.Domain.Symbols.Exchangers.Defer;
using Mobile.Domain.Symbols.Exchangers.States;

namespace Mobile.Domain.Symbols.Exchangers;

public sealed class DeferExchanger : Mobile.Domain.TestInstrumentation.MemoryTrackingObject, IDeferExchanger, IDisposable
{
    private readonly IDeferExchangerContextFacade _contextFacade;
    private IDeferExchangerState _state;

    public DeferExchanger(Func<IDeferExchangerContextFacade> contextFactory)
    {
        _contextFacade = contextFactory();

        State = _contextFacade.CreateInitialState();

        _contextFacade.Changed += RaiseChanged;
        _contextFacade.ReadyToRequestExchanger += RequestExchanger;
        _contextFacade.ExchangerReceived += OnExchangerReceived;
        _contextFacade.FailedToReceiveExchanger += OnFailedToReceiveExchanger;
        _contextFacade.Disconnected += OnDisconnected;

        // Handlers are attached first, so facade events raised during this first request are
        // handled.
        RequestExchanger();
    }

    private IDeferExchangerState State
    {
        // Null only before the constructor assigns the initial state.
        get => _state ?? throw new InvalidOperationException("Uninitialized property: State");
        set
        {
            // A transition that returns the same instance does nothing: there is no
            // deactivate/activate cycle and no Changed notification.
            if (ReferenceEquals(_state, value))
                return;

            // The old state is deactivated before the new one is activated, and listeners are told
            // afterwards. The first assignment has no old state.
            _state?.Deactivate();
            _state = value;
            _state.Activate();
            RaiseChanged();
        }
    }

    public bool CanExchange => State.CanExchange;

    public bool IsFaulted => State.IsFaulted;

    public decimal Exchange(decimal value)
    {
        return State.Exchange(value);
    }

    public IPromise<GetRelatedSymbolsPromiseResult> GetRelatedSymbols()
    {
        return _contextFacade.GetRelatedSymbolsAsync();
    }

    public string GetTroubleshootingState()
    {
        return $"CanExchange: {CanExchange}, State: {State.GetType().Name}";
    }

    public decimal? ExchangeRate => State.ExchangeRate;

    public IEvent<IDeferExchangerChangedListener> ChangedEvent => _changedEvent;
    private readonly Event<IDeferExchangerChangedListener> _changedEvent = new();

    private void OnDisconnected()
    {
        State = State.Disconnect();
    }

    private void OnFailedToReceiveExchanger()
    {
        State = State.Fail();
    }

    private void OnExchangerReceived(IAssetExchanger assetExchanger)
    {
        State = State.SetExchanger(assetExchanger);
    }

    private void RaiseChanged()
    {
        _changedEvent.ForEachListener(l => l.OnDeferExchangerChanged(this));
    }

    private void RequestExchanger()
    {
        State = State.RequestExchanger();
    }

    public void Dispose()
    {
        _contextFacade.Changed -= RaiseChanged;
        _contextFacade.ReadyToRequestExchanger -= RequestExchanger;
        _contextFacade.ExchangerReceived -= OnExchangerReceived;
        _contextFacade.FailedToReceiveExchanger -= OnFailedToReceiveExchanger;
        _contextFacade.Disconnected -= OnDisconnected;
        _contextFacade.Dispose();

        // CAUTION - DO NOT DO THIS INSIDE THE SETTER
        State = State.HandleDispose();
    }
}
