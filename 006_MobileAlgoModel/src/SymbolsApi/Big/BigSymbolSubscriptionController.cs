/*
 * Keeps one live quote subscription per symbol name and relays quote changes through the message
 * dispatcher. An UpdateSymbolSubscriptionsMessage makes the provider fetch subscriptions for the
 * requested names. When they arrive, each is registered or deduplicated, and an
 * UpdatedSymbolSubscriptionsDataMessage with their current bid and ask is sent. Registered
 * subscriptions then send a ChangedSymbolQuotesDataMessage and raise Tick on every quote change.
 * Dispose unsubscribes, cancels pending requests, and detaches and disposes every held
 * subscription.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Mobile.AlgoModel.Dispatchers;
using Mobile.AlgoModel.Messages.SymbolsApi;
using Mobile.Domain.Promises;
using Core.Container;
using Core.Tools.Extensions;

namespace Mobile.AlgoModel.SymbolsApi.Big
{
[Export( typeof( IBigSymbolSubscriptionController ), InstanceKind.Singleton )]
public class BigSymbolSubscriptionController : IBigSymbolSubscriptionController
{
    private readonly IBigSymbolProvider _bigSymbolProvider;
    /// <summary>
    /// One source serves the controller's whole life; every subscription request shares it, and
    /// only Dispose cancels it.
    /// </summary>
    private readonly CancellationTokenSource _cancellationTokenSource;
    private readonly IMessageDispatcher _messageDispatcher;
    private readonly Dictionary< string, IBigSymbolSubscription > _subscriptions;

    public BigSymbolSubscriptionController( IMessageDispatcher messageDispatcher, IBigSymbolProvider bigSymbolProvider )
    {
        _messageDispatcher = messageDispatcher;
        _bigSymbolProvider = bigSymbolProvider;
        _subscriptions = new Dictionary< string, IBigSymbolSubscription >();
        _cancellationTokenSource = new CancellationTokenSource();

        _messageDispatcher.Subscribe< UpdateSymbolSubscriptionsMessage >( OnSynchronize );
    }

    public event System.Action Tick;

    private void OnSynchronize( UpdateSymbolSubscriptionsMessage message )
    {
        var promise = _bigSymbolProvider.GetSeveralSubscriptions( message.SymbolsToSubscribe, _cancellationTokenSource.Token );

        promise.OnCompleted( result =>
                             {
                                 // Each result yields one quote entry, so names already held still
                                 // report their current quotes in the reply.
                                 var updatedSymbols = result.Results.Select( r => SubscribeInternal( r.Subscription ) ).ToArray();

                                 _messageDispatcher.SendMessage( new UpdatedSymbolSubscriptionsDataMessage( updatedSymbols ) );
                             } );
    }

    private SymbolQuoteData SubscribeInternal( IBigSymbolSubscription subscription )
    {
        // A name already held keeps its earlier subscription and the new one is released. Entries
        // stay until Dispose.
        IBigSymbolSubscription existing;
        if ( _subscriptions.TryGetValue( subscription.SymbolName, out existing ) )
        {
            if ( !ReferenceEquals( existing, subscription ) )
                subscription.Dispose();
            return GetSymbolQuoteData( existing );
        }

        _subscriptions.Add( subscription.SymbolName, subscription );
        // The handler is attached only to newly stored subscriptions, so this controller never
        // binds two handlers to the same symbol.
        subscription.QuotesChanged += OnSubscriptionQuotesChanged;
        return new SymbolQuoteData( subscription.SymbolName, subscription.Bid, subscription.Ask );
    }

    private void OnSubscriptionQuotesChanged( IBigSymbolSubscription subscription )
    {
        var data = GetSymbolQuoteData( subscription );
        _messageDispatcher.SendMessage( new ChangedSymbolQuotesDataMessage( data ) );
        // Tick is raised after the message is sent, once per quote change of any held symbol.
        Tick.Raise();
    }

    private static SymbolQuoteData GetSymbolQuoteData( IBigSymbolSubscription subscription )
    {
        var data = new SymbolQuoteData( subscription.SymbolName, subscription.Bid, subscription.Ask );
        return data;
    }

    public void Dispose()
    {
        _messageDispatcher.Unsubscribe< UpdateSymbolSubscriptionsMessage >( OnSynchronize );

        _cancellationTokenSource.CancelAndDispose();

        foreach ( var subscription in _subscriptions.Values )
        {
            // Detaching first means OnSubscriptionQuotesChanged is no longer bound to the
            // subscription when it is disposed.
            subscription.QuotesChanged -= OnSubscriptionQuotesChanged;
            subscription.Dispose();
        }
    }
}
}
