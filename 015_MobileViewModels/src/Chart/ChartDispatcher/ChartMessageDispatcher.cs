/*
 * Routes chart messages to callbacks keyed by the message's exact runtime type and runs them
 * through the UI thread dispatcher. Subscribe registers a callback under its message type. Publish
 * looks that type up, copies its subscriber list under the shared lock and hands the calls to the
 * dispatcher. A message published before any callback exists for its type is parked, and
 * ReceiveAllMessages replays the parked messages, so it only helps once subscribers are
 * registered.
 */
using Core.Container;
using Core.Tools.Callbacks;
using Core.Tools.Threading.Dispatcher;

namespace Mobile.ViewModels.Chart.ChartDispatcher;

/// <summary>
/// One per chart (the chart JSON context asks for it), so a chart's messages reach only that
/// chart's subscribers.
/// </summary>
[Export( typeof( IChartMessageDispatcher ),  InstanceKind.PerDependency )]
public class ChartMessageDispatcher : IChartMessageDispatcher
{
    public ChartMessageDispatcher( IUIThreadDispatcher   uiThreadDispatcher,
                                   IMainThreadDispatcher mainThreadDispatcher )
    {
        _uiThreadDispatcher = uiThreadDispatcher;
    }

    /// <summary>
    /// Each call appends a new wrapper, so subscribing the same callback twice makes it run twice
    /// per message.
    /// </summary>
    public void Subscribe<TMessage>( Action<TMessage> callback )
    {
        lock ( _syncObject )
        {
            var messageType = typeof( TMessage );

            if ( !_callbacks.TryGetValue( messageType, out var subscribers ) )
            {
                subscribers = [ ];
                _callbacks.Add( messageType, subscribers );
            }

            subscribers.Add( new CallbackWrapper<TMessage>( callback ) );
        }
    }

    public void Publish( IToUIThreadMessage message )
    {
        Publish( message, _uiThreadDispatcher );
    }

    public void ReceiveAllMessages()
    {
        object[] messagesToSend;

        lock ( _syncObject )
        {
            // Copy and clear under the lock, so a message that still has no subscribers can be
            // re-queued by Publish during the loop without being replayed twice.
            messagesToSend = [ .. _unhandledMessagesList ];
            _unhandledMessagesList.Clear();
        }

        foreach ( var message in messagesToSend )
        {
            Publish( message, _uiThreadDispatcher );
        }
    }

    private void Publish<TMessage>( TMessage message, IThreadDispatcher publishDispatcher )
    {
        ICallbackWrapper[] subscribersCopy;

        lock ( _syncObject )
        {
            // Uses the runtime type, not TMessage, because ReceiveAllMessages passes object; a
            // subscription for a base type or interface does not match a derived message.
            var messageType = message!.GetType();

            if ( !_callbacks.TryGetValue( messageType, out var subscribers ) )
            {
                // If there are no subscribers, add the message to the list of unhandled messages
                _unhandledMessagesList.Add( message );

                return;
            }

            // The copy lets callbacks run outside the lock and keeps a Subscribe made during
            // delivery from changing the list being enumerated.
            subscribersCopy = [ .. subscribers ];
        }

        // All subscribers of the type are called in subscription order inside one dispatched
        // action.
        publishDispatcher.ExecuteAsync( () =>
                                        {
                                            foreach ( var subscriber in subscribersCopy )
                                            {
                                                subscriber.Invoke( message! );
                                            }
                                        },
                                        nameof(ChartMessageDispatcher) + ".Publish" );
    }

    private readonly IUIThreadDispatcher _uiThreadDispatcher;
    /// <summary>
    /// Lists are created on the first Subscribe for a type and are not removed here.
    /// </summary>
    private readonly Dictionary<Type, List<ICallbackWrapper>> _callbacks = [ ];

    private readonly object       _syncObject            = new ();
    /// <summary>
    /// Messages whose type had no subscriber list when published, held until ReceiveAllMessages.
    /// </summary>
    private readonly List<object> _unhandledMessagesList = [ ];
}
