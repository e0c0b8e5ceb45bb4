/*
 * Turns a batch of protobuf objects into domain objects that each need a symbol model. It waits
 * for the symbol repository to be ready, then fetches every referenced symbol in one call. Each
 * object is then passed with its symbol to the subclass's DoTranslate.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Mobile.Domain.Extensions;
using Mobile.Domain.Promises;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.Promises;
using Core.Tools.Cancellation;
using Core.Tools.Tasks;

namespace Mobile.Infrastructure.Server.Translators;

public abstract class AsyncSymbolDependentTranslatorBase<TProto, TDomain>
{
	private readonly ISymbolRepository _symbolRepository;

	protected AsyncSymbolDependentTranslatorBase(ISymbolRepository symbolRepository)
	{
		_symbolRepository = symbolRepository;
	}

	public async Task<Result<IReadOnlyCollection<TDomain>>> TranslateAsync(IEnumerable<TProto> protoObjects, IPublicCancellationToken publicCancellationToken)
	{
		await _symbolRepository.ReadyAsync(publicCancellationToken);
		// The input is materialized once because it is read twice: once for the ids and once for
		// translation.
		TProto[] array = protoObjects.ToArray();
		IEnumerable<long> ids = array.Select(GetSymbolId);
		GetSeveralSymbolModelsPromiseResult getSeveralSymbolModelsPromiseResult = await _symbolRepository.GetSeveralSymbolModelsByIds(ids, publicCancellationToken);
		if (!getSeveralSymbolModelsPromiseResult.Succeed)
		{
			return new Error<IReadOnlyCollection<TDomain>>();
		}
		// Objects rejected by IsProtoObjectValid are dropped without failing the batch, and each
		// remaining object's symbol is found by matching Id among the fetched models.
		return new Ok<IReadOnlyCollection<TDomain>>(array.Where(IsProtoObjectValid).Select((TProto o) => DoTranslate(o, getSeveralSymbolModelsPromiseResult.SymbolModels.First((ISymbol s) => s.Id == GetSymbolId(o)))).ToArray());
	}

	protected virtual bool IsProtoObjectValid(TProto proto)
	{
		return true;
	}

	protected abstract long GetSymbolId(TProto proto);

	protected abstract TDomain DoTranslate(TProto proto, ISymbol symbol);
}
