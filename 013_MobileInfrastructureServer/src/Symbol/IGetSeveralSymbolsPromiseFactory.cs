/*
 * Builds one promise for several symbol models, either by combining per-symbol promises or from a
 * single request promise that carries a response.
 */
using Mobile.Domain.Connection.Promises;
using Mobile.Domain.Promises;
using Mobile.Domain.Symbols.Promises;

namespace Mobile.Infrastructure.Server.Symbol;

public interface IGetSeveralSymbolsPromiseFactory
{
	IPromise<GetSeveralSymbolModelsPromiseResult> CreateFromPromises(IPromise<GetSymbolPromiseResult>[] getSymbolPromises);
	IPromise<GetSeveralSymbolModelsPromiseResult> CreateFromRequestPromise(IPromise<PromiseResultWithResponse> requestPromise);
}
