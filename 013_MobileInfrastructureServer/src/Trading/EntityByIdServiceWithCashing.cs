/*
 * Caches domain entities by their long id. On a miss it builds a TProtoRequest carrying the id,
 * awaits the communicator's reply and translates the payload into TDomain. Only successful
 * translations are stored, so a failed request or translation is retried on the next call. Every
 * dictionary access is guarded by one lock object, and neither the request nor the translation
 * holds it.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading.Tasks;
using Core.Protobuf.Server.Interfaces;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Connection;
using Mobile.Domain.Connection.Tasks;
using Mobile.Domain.Trade;
using Mobile.Infrastructure.Server.Translators;
using Core.Tools.Cancellation;

namespace Mobile.Infrastructure.Server.Trading;

public class EntityByIdServiceWithCashing<TDomain, TProtoRequest, TProtoResponse, TProto, TCommunicator>
	: ReadyStatusWrapper, IDomainEntityByIdService<TDomain>
	where TProtoRequest : class, IRequestableById<TProtoRequest>, new()
	where TProtoResponse : class, IResponseContainer<TProto>
	where TProto : class, new()
	where TCommunicator : ICommunicator, IRequestAsTaskSender
{
	private readonly TCommunicator _communicator;

	/// <summary>
	/// Keyed by entity id. Nothing in this class removes entries, so a cached entity is returned
	/// for the rest of the object's life.
	/// </summary>
	private readonly Dictionary<long, TDomain> _domainObjects;
	private readonly IAsyncSymbolDependentTranslator<TProto, TDomain> _translator;

	private readonly object _lockObject = new();

	protected EntityByIdServiceWithCashing(TCommunicator communicator,
		IAsyncSymbolDependentTranslator<TProto, TDomain> translator) : base(communicator)
	{
		_communicator = communicator;
		_translator = translator;

		_domainObjects = new Dictionary<long, TDomain>();
	}

	public async Task<GetEntityResult<TDomain>> GetEntity(long entityId, IPublicCancellationToken publicCancellationToken)
	{
		TDomain cached;
		bool found;
		lock (_lockObject)
		{
			// Only the lookup is locked, because a lock block cannot contain an await.
			found = _domainObjects.TryGetValue(entityId, out cached);
		}

		if (found)
		{
			return new GetEntityResult<TDomain>(succeed: true, cached);
		}

		var request = new TProtoRequest();
		request.SetId(entityId);
		RequestResult<TProtoResponse> requestResult = await _communicator.SendRequestAsTask<TProtoResponse>(request, publicCancellationToken);

		if (requestResult.Succeed)
		{
			var translationResult =
				await _translator.TranslateAsync(requestResult.Response.GetResponse(), publicCancellationToken);

			// Any translation result other than Ok falls through to the failed result below.
			if (translationResult is Core.Tools.Tasks.Ok<TDomain> okResult)
			{
				// If two calls miss on the same id at once, both send requests and the first to
				// finish is cached, but each caller still gets its own translated object.
				AddEntity(okResult.Value, entityId);
				return new GetEntityResult<TDomain>(succeed: true, okResult.Value);
			}
		}

		return new GetEntityResult<TDomain>(succeed: false, default);
	}

	private void AddEntity(TDomain domain, long id)
	{
		// Contains takes the lock itself, and the repeated check inside the lock is allowed
		// because the monitor is reentrant.
		if (Contains(id)) return;

		lock (_lockObject)
		{
			if (!Contains(id))
			{
				_domainObjects.Add(id, domain);
			}
		}
	}

	private bool Contains(long orderId)
	{
		lock (_lockObject)
		{
			return _domainObjects.ContainsKey(orderId);
		}
	}
}
