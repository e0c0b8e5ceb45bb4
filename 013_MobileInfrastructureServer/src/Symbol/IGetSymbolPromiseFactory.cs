/*
 * Creates a single-symbol promise from a request promise that carries a response, identifying the
 * symbol in one of four ways: by id, by name, by Trading Central alias or by Autochartist alias;
 * the caller supplies the request promise already made.
 */
using Mobile.Domain.Connection.Promises;
using Mobile.Domain.Promises;
using Mobile.Domain.Symbols.Promises;

namespace Mobile.Infrastructure.Server.Symbol;

public interface IGetSymbolPromiseFactory
{
	IPromise<GetSymbolPromiseResult> CreateById(long symbolId, IPromise<PromiseResultWithResponse> requestPromise);
	IPromise<GetSymbolPromiseResult> CreateByName(string symbolName, IPromise<PromiseResultWithResponse> requestPromise);
	IPromise<GetSymbolPromiseResult> CreateByTradingCentralAlias(string tradingCentralAlias, IPromise<PromiseResultWithResponse> requestPromise);
	IPromise<GetSymbolPromiseResult> CreateByAutochartistAlias(string autochartistAlias, IPromise<PromiseResultWithResponse> requestPromise);
}
