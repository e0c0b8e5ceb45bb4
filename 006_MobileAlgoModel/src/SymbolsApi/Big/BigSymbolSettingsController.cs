/*
 * Answers each LoadSymbolInfosMessage by loading symbol models by name, turning them into settings
 * data through the big-symbol provider, and sending a LoadedSymbolInfosDataMessage with the
 * entries that succeeded. The chain runs repository lookup, then the provider's settings request,
 * then one completion handler. A failed lookup is replaced by an empty failed result, so the reply
 * message is still sent, only without data. Dispose cancels the instance's private token, which
 * covers the whole chain, and unsubscribes from the dispatcher.
 */
using System.Linq;
using Mobile.AlgoModel.Dispatchers;
using Mobile.AlgoModel.Messages;
using Mobile.AlgoModel.Messages.SymbolsApi;
using Mobile.Domain.Promises;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.Promises;
using Core.Container;
using Core.Tools.Cancellation;
using Core.Tools.Application.Instrumentation.Log;

namespace Mobile.AlgoModel.SymbolsApi.Big
{
[Export( typeof( IBigSymbolSettingsController ), InstanceKind.Singleton )]
public class BigSymbolSettingsController : IBigSymbolSettingsController
{
    private static readonly ILogger _logger = LoggerFactory.GetClassLogger( "BigSymbolSettingsController" );
    private readonly IBigSymbolProvider _bigSymbolProvider;
    /// <summary>
    /// Its PublicToken goes to the symbol repository and its SystemThreadingToken to the provider;
    /// Dispose calls Cancel on it.
    /// </summary>
    private readonly IPrivateCancellationToken _instanceCancellationToken;
    private readonly IMessageDispatcher _messageDispatcher;
    private readonly ISymbolRepository _symbolRepository;
    private bool _isDisposed;

    public BigSymbolSettingsController( IMessageDispatcher messageDispatcher,
                                        IBigSymbolProvider bigSymbolProvider,
                                        ISymbolRepository symbolRepository,
                                        IPrivateCancellationTokenFactory privateCancellationTokenFactory )
    {
        _messageDispatcher = messageDispatcher;
        _bigSymbolProvider = bigSymbolProvider;
        _symbolRepository = symbolRepository;
        _instanceCancellationToken = privateCancellationTokenFactory.Create();

        _messageDispatcher.Subscribe< LoadSymbolInfosMessage >( OnLoadSymbolSettings );
    }

    private void OnLoadSymbolSettings( LoadSymbolInfosMessage message )
    {
        _symbolRepository
            .GetSeveralSymbolModelsByNames( message.SymbolNames, _instanceCancellationToken.PublicToken )
            .ContinueWith( result => GetSymbolsSettings( result ), HandleSymbolModelsObtainingError )
            .OnCompleted( OnLoadSettingsComplete );
    }

    private static MultiPromiseResult< BigSymbolSettingsDataPromiseResult > HandleSymbolModelsObtainingError( GetSeveralSymbolModelsPromiseResult result )
    {
        _logger.Warn( $"Can not obtain symbol models by name. {result}" );
        // With Succeed false and no results, OnLoadSettingsComplete logs a warning with an empty
        // error list and still sends a message carrying zero symbol infos.
        return new MultiPromiseResult< BigSymbolSettingsDataPromiseResult >( false, new BigSymbolSettingsDataPromiseResult[ 0 ] );
    }

    private IPromise< MultiPromiseResult< BigSymbolSettingsDataPromiseResult > > GetSymbolsSettings( GetSeveralSymbolModelsPromiseResult result )
    {
        return _bigSymbolProvider.GetSeveralSettings( result.SymbolModels, _instanceCancellationToken.SystemThreadingToken );
    }

    private void OnLoadSettingsComplete( MultiPromiseResult< BigSymbolSettingsDataPromiseResult > result )
    {
        if ( !result.Succeed )
        {
            _logger.Warn( "There are error during symbols settings obtaining. Error codes: " + GetErrorDescription( result ) );
        }

        _logger.Info( "OnLoadSymbolSettings" );
        _messageDispatcher.SendMessage( new LoadedSymbolInfosDataMessage(
                                            result.Results.Where( r => r.Succeed ).Select( promiseResult => promiseResult.Data ).ToArray() ) );
    }

    private static string GetErrorDescription( MultiPromiseResult< BigSymbolSettingsDataPromiseResult > result )
    {
        // Only failed entries that carry an error code count, and duplicates collapse: Timeout,
        // Timeout and DynamicLeverageObtainingError give "Timeout, DynamicLeverageObtainingError".
        var errors = result.Results.Where( r => !r.Succeed && r.Error.HasValue ).Select( r => r.Error.Value ).Distinct();
        var errorsCodes = string.Join( ", ", errors );
        return errorsCodes;
    }

    public void Dispose()
    {
        if ( _isDisposed )
        {
            _logger.DevError( "Already disposed" );
            return;
        }

        _logger.Info( "Disposed" );

        _isDisposed = true;

        _messageDispatcher.Unsubscribe< LoadSymbolInfosMessage >( OnLoadSymbolSettings );
        _instanceCancellationToken.Cancel();
    }
}
}
