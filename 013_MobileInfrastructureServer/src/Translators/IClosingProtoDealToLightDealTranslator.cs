/*
 * Asynchronously turns a protobuf deal into an IClosingLightDeal, wrapping the outcome in a Result
 * and taking a cancellation token.
 */
using Core.Protobuf.Server.Common;
using Core.Tools.Cancellation;
using Core.Tools.Tasks;
using Mobile.Domain.Deals;

namespace Mobile.Infrastructure.Server.Translators;

public interface IClosingProtoDealToLightDealTranslator
{
	Task<Result<IClosingLightDeal>> TranslateAsync(ProtoDeal protoDeal,
		IPublicCancellationToken publicCancellationToken);
}
