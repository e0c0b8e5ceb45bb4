/*
 * Exposes symbol settings and subscription loading as IBigSymbolProvider by forwarding each call
 * to the injected IBigSymbolPromiseFactory, with arguments and token unchanged. It adds no state,
 * caching or error handling of its own. Callers therefore see exactly the factory's behaviour on
 * empty input, cancellation or failure.
 */
using System.Collections.Generic;
using System.Threading;
using Core.Container;
using Mobile.Domain.Promises;

using Mobile.Domain.Symbols;

namespace Mobile.AlgoModel.SymbolsApi.Big
{
[Export( typeof( IBigSymbolProvider ) )]
public class BigSymbolProvider : IBigSymbolProvider
{
    private readonly IBigSymbolPromiseFactory _symbolPromiseFactory;

    public BigSymbolProvider( IBigSymbolPromiseFactory symbolPromiseFactory )
    {
        _symbolPromiseFactory = symbolPromiseFactory;
    }

    public IPromise< MultiPromiseResult< BigSymbolSettingsDataPromiseResult > > GetSeveralSettings( IReadOnlyCollection< ISymbol > symbolModels,
                                                                                                    CancellationToken cancellationToken )
    {
        return _symbolPromiseFactory.GetSeveralSettings( symbolModels, cancellationToken );
    }

    public IPromise< MultiPromiseResult< BigSymbolSubscriptionPromiseResult > > GetSeveralSubscriptions( string[] symbolNames, CancellationToken cancellationToken )
    {
        return _symbolPromiseFactory.GetSeveralSubscriptions( symbolNames, cancellationToken );
    }
}
}
