/*
 * Requests raw proto light closing deals between two dates, returning a result over a read-only
 * collection, cancellable through a public token, and reports its readiness.
 */
using System.Threading.Tasks;
using System;
using System.Collections.Generic;
using Core.Tools.Tasks;
using Core.Protobuf.Server.Common;
using Mobile.Domain.Application.Ready;
using Core.Tools.Cancellation;

namespace Mobile.Infrastructure.Server.Repositories.Deals;

public interface IClosingLightDealSplitRangeRequester : IReadyStatusProvider
{
    Task<Result<IReadOnlyCollection<ProtoLightClosingDeal>>> RequestItemsAsync(DateTime from, DateTime to, IPublicCancellationToken cancellationToken);
}
