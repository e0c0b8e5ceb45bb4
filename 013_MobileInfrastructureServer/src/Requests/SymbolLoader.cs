using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Mobile.Domain.Connection;
using Mobile.Domain.Connection.Promises;
using Mobile.Domain.Promises;
using Mobile.Domain.Symbols.Promises;
using Mobile.Infrastructure.Server.Repositories.Symbols;
using Mobile.Infrastructure.Server.Symbol;

namespace Mobile.Infrastructure.Server.Requests;

/// <summary>
/// Loads symbols by a key (id, name, alias) with one request for all keys. A subclass builds the
/// request and the promise that reads one key's symbol from the reply.
/// </summary>
public abstract class SymbolLoader<TKey> : ISymbolLoader<TKey>
{
	private readonly IGetSeveralSymbolsPromiseFactory _getSeveralSymbolsPromiseFactory;
	private readonly IServerCommunicator _serverCommunicator;

	protected SymbolLoader(IServerCommunicator serverCommunicator, IGetSeveralSymbolsPromiseFactory getSeveralSymbolsPromiseFactory)
	{
		_serverCommunicator = serverCommunicator;
		_getSeveralSymbolsPromiseFactory = getSeveralSymbolsPromiseFactory;
	}

	/// <summary>
	/// One promise per key over the same request, so each key's symbol is read (or found already
	/// known) on its own; the result holds every symbol found.
	/// </summary>
	public IPromise<GetSeveralSymbolModelsPromiseResult> GetOrLoadSymbols(IEnumerable<TKey> ids)
	{
		var keys = ids.Distinct().ToArray();
		var requestPromise = _serverCommunicator.SendRequestAsPromise(CreateRequestByKeys(keys));
		return _getSeveralSymbolsPromiseFactory.CreateFromPromises(keys.Select(key => CreateGetSymbolPromise(key, requestPromise)).ToArray());
	}

	/// <summary>
	/// Always asks the server; the symbols are read from the whole reply.
	/// </summary>
	public IPromise<GetSeveralSymbolModelsPromiseResult> LoadSymbols(IEnumerable<TKey> ids, CancellationToken cancellationToken)
	{
		var requestPromise = _serverCommunicator.SendRequestAsPromise(CreateRequestByKeys(ids.Distinct()), cancellationToken);
		return _getSeveralSymbolsPromiseFactory.CreateFromRequestPromise(requestPromise);
	}

	protected abstract IPromise<GetSymbolPromiseResult> CreateGetSymbolPromise(TKey symbolName, IPromise<PromiseResultWithResponse> requestPromise);

	protected abstract object CreateRequestByKeys(IEnumerable<TKey> keys);
}
