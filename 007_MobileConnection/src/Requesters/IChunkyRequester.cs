using System.Collections.Generic;
using System.Threading;
using Core.Protobuf.Common;
using Mobile.Domain.Promises;

namespace Mobile.Connection.Requesters;

/// <summary>
/// Loads every item of a date range from a list the server sends in chunks, asking page after page
/// until the range is covered, and completes once with all items.
/// </summary>
public interface IChunkyRequester<TProtoObject, TProtoListRequest, TProtoListResponse>
    where TProtoListRequest : IRangeable, new()
    where TProtoListResponse : IChunkyListResponse<TProtoObject>
{
    IPromise<ValuePromiseResult<IEnumerable<TProtoObject>>> RequestItemsAsync(CancellationToken cancellationToken, DateTime fromTime, DateTime toTime);
}
