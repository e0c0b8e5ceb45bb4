/*
 * Asynchronously translates a sequence of ProtoLightClosingDeal messages into a read-only
 * collection of closing light deals, wrapped in a single Result.
 */
using Core.Protobuf.Server.Common;
using Core.Tools.Cancellation;
using Core.Tools.Tasks;
using Mobile.Domain.Deals;
using System.Collections.Generic;

namespace Mobile.Infrastructure.Server.Translators;

public interface ILightDealTranslator
{
	Task<Result<IReadOnlyCollection<IClosingLightDeal>>> TranslateAsync(IEnumerable<ProtoLightClosingDeal> protoObjects,
		IPublicCancellationToken publicCancellationToken);
}
