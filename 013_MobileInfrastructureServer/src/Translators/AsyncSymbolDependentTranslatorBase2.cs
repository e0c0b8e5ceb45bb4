/*
 * Single-object counterpart of the batch translator: it waits for the symbol repository, looks up
 * the one symbol whose id the subclass extracts, then calls DoTranslate.
 */
using System.Threading.Tasks;
using Mobile.Domain.Extensions;
using Mobile.Domain.Promises;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.Promises;
using Core.Tools.Cancellation;
using Core.Tools.Tasks;

namespace Mobile.Infrastructure.Server.Translators;

public abstract class AsyncSymbolDependentTranslatorBase2<TProto, TDomain>
{
	private readonly ISymbolRepository _symbolRepository;

	protected AsyncSymbolDependentTranslatorBase2(ISymbolRepository symbolRepository)
	{
		_symbolRepository = symbolRepository;
	}

	public async Task<Result<TDomain>> TranslateAsync(TProto protoObject, IPublicCancellationToken publicCancellationToken)
	{
		// The lookup below relies on the repository being ready, so this wait must come first.
		await _symbolRepository.ReadyAsync(publicCancellationToken);
		long symbolId = GetSymbolId(protoObject);
		GetSymbolModelPromiseResult getSymbolModelPromiseResult = await _symbolRepository.GetSymbolModelById(symbolId, publicCancellationToken);
		if (!getSymbolModelPromiseResult.Succeed)
		{
			return new Error<TDomain>();
		}
		// Unlike the batch version, an invalid object yields Error instead of being skipped, and
		// it is only checked after the symbol lookup has succeeded.
		if (!IsProtoObjectValid(protoObject))
		{
			return new Error<TDomain>();
		}
		return new Ok<TDomain>(DoTranslate(protoObject, getSymbolModelPromiseResult.SymbolModel));
	}

	protected virtual bool IsProtoObjectValid(TProto proto)
	{
		return true;
	}

	protected abstract long GetSymbolId(TProto proto);

	protected abstract TDomain DoTranslate(TProto proto, ISymbol symbol);
}
