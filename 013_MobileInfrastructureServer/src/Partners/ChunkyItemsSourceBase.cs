/*
 * Loads the items of a time range through a chunked requester and turns each received proto object
 * into a domain object with the subclass's TranslateToDomain. It reports the outcome through
 * ItemsLoaded or ItemsLoadingFailed. One cancellation token source is created in the constructor
 * and shared by every request, and Dispose cancels it.
 */
using System;
using System.Linq;
using System.Threading;
using Core.Protobuf;
using Core.Protobuf.Common;
using Mobile.Connection.Chunks;
using Mobile.Connection.Requesters;
using Mobile.Domain.Promises;
using Core.Tools.Extensions;

namespace Mobile.Infrastructure.Server.Partners
{
	public abstract class ChunkyItemsSourceBase<TDomainObject, TProtoObject, TProtoListRequest, TProtoListResponse> : IChunkyItemsSourceSource<TDomainObject>
			   where TProtoObject : IId, IStampable
			   where TProtoListRequest : IRangeable, new()
			   where TProtoListResponse : IChunkyListResponse<TProtoObject>
	{
		/// <summary>
		/// This source is created once per instance, so every RequestItems call uses the same
		/// token, and Dispose cancels all requests still running at once.
		/// </summary>
		private readonly CancellationTokenSource _cancellationTokenSource;
		private readonly IChunkyRequester<TProtoObject, TProtoListRequest, TProtoListResponse> _chunkRequester;

		protected ChunkyItemsSourceBase(IChunkyRequester<TProtoObject, TProtoListRequest, TProtoListResponse> chunkRequester,
										ICancellationTokenSourceFactory cancellationTokenSourceFactory)
		{
			_chunkRequester = chunkRequester;
			_cancellationTokenSource = cancellationTokenSourceFactory.Create();
		}

		public event Action<TDomainObject[]> ItemsLoaded;
		public event Action ItemsLoadingFailed;

		/// <summary>
		/// Returns without waiting: the outcome arrives later, as one of the two events raised from
		/// the promise callbacks.
		/// </summary>
		public void RequestItems(DateTime fromTime, DateTime toTime)
		{
			_chunkRequester.RequestItemsAsync(_cancellationTokenSource.Token, fromTime, toTime)
						   .OnSuccess(OnItemsLoaded)
						   .OnFailure(result => { RaiseLoadFailedIfNotDisposed(); });
		}

		protected abstract TDomainObject TranslateToDomain(TProtoObject protoObject);

		/// <summary>
		/// Builds the whole array before raising, so subscribers receive every translated item of
		/// the range in one call.
		/// </summary>
		private void OnItemsLoaded(ValuePromiseResult<System.Collections.Generic.IEnumerable<TProtoObject>> result)
		{
			var accounts = result.Value.Select(TranslateToDomain).ToArray();
			RaiseLoadedIfNotDisposed(accounts);
		}

		private void RaiseLoadedIfNotDisposed(TDomainObject[] accounts)
		{
			ItemsLoaded.Raise(accounts);
		}

		private void RaiseLoadFailedIfNotDisposed()
		{
			ItemsLoadingFailed.Raise();
		}

		public void Dispose()
		{
			_cancellationTokenSource.CancelAndDispose();
		}
	}
}
