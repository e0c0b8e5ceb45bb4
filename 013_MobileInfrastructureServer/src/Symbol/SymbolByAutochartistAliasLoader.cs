/*
 * Specializes the generic symbol loader for string alias keys. It supplies the request that asks
 * the server for symbols by alias and the promise that turns the server's reply into a
 * single-symbol result. The several-symbols promise factory goes to the base class; the
 * single-symbol factory is kept here.
 */
namespace Mobile.Infrastructure.Server.Symbol;

using System.Collections.Generic;
using Core.Container;
using Core.Protobuf.Server.Common;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Cancellation;
using Domain.Connection;
using Domain.Connection.Promises;
using Domain.Extensions;
using Domain.Promises;
using Domain.Symbols.Promises;
using Repositories.Symbols;
using Requests;

[Export(typeof (ISymbolByAutochartistAliasLoader))]
public class SymbolByAutochartistAliasLoader : SymbolLoader<string>, ISymbolByAutochartistAliasLoader {
	private readonly IGetSymbolPromiseFactory _getSymbolPromiseFactory;

	public SymbolByAutochartistAliasLoader(
	                                       IServerCommunicator serverCommunicator,
	                                       IGetSymbolPromiseFactory getSymbolPromiseFactory,
	                                       IGetSeveralSymbolsPromiseFactory getSeveralSymbolsPromiseFactory) : base(serverCommunicator, getSeveralSymbolsPromiseFactory)
		=> _getSymbolPromiseFactory = getSymbolPromiseFactory;

	/// <summary>
	/// Delegates to the factory's alias-specific method, passing the alias together with the
	/// request promise.
	/// </summary>
	protected override IPromise<GetSymbolPromiseResult> CreateGetSymbolPromise(
	                                                                           string symbolName,
	                                                                           IPromise<PromiseResultWithResponse> requestPromise) =>
		_getSymbolPromiseFactory.CreateByAutochartistAlias(symbolName, requestPromise);

	/// <summary>
	/// All aliases go into one request in the order given; an empty sequence gives a request with
	/// no aliases.
	/// </summary>
	protected override object CreateRequestByKeys(IEnumerable<string> symbolAliases) {
		var request = new ProtoSymbolByAutochartistAliasReq();
		request.AutochartistAlias.AddRange(symbolAliases);
		return request;
	}
}
