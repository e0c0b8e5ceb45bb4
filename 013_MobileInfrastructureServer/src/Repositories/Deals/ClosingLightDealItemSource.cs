/*
 * Loads the closing deals of a time range in two steps: the requester fetches the raw deals, and
 * only on success the translator turns them into domain deals.
 */
using Core.Container;
using Core.Protobuf.Server.Common;
using Core.Tools.Cancellation;
using Core.Tools.Tasks;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Deals;
using Mobile.Infrastructure.Server.Translators;

namespace Mobile.Infrastructure.Server.Repositories.Deals;

/// <summary>
/// The account's closing deals of a range as domain deals: requested from the server, then translated.
/// </summary>
[Export(InstanceKind.Singleton, typeof(IClosingLightDealItemSource))]
public sealed class ClosingLightDealItemSource : ReadyStatusWrapper, IClosingLightDealItemSource
{
	private readonly IClosingLightDealSplitRangeRequester _requester;
	private readonly ILightDealTranslator _translator;

	/// <summary>
	/// Readiness is taken from the requester through the ReadyStatusWrapper base.
	/// </summary>
	public ClosingLightDealItemSource(IClosingLightDealSplitRangeRequester requester, ILightDealTranslator translator) : base(requester)
	{
		_requester = requester;
		_translator = translator;
	}

	public async Task<Result<IReadOnlyCollection<IClosingLightDeal>>> LoadAsync(DateTime from, DateTime to, IPublicCancellationToken publicCancellationToken)
	{
		// Any result other than Ok becomes a new Error without detail; the translator's result,
		// success or not, is returned as it is.
		return await _requester.RequestItemsAsync(from, to, publicCancellationToken) is Ok<IReadOnlyCollection<ProtoLightClosingDeal>> { Value: var protoDeals }
			? await _translator.TranslateAsync(protoDeals, publicCancellationToken)
			: new Error<IReadOnlyCollection<IClosingLightDeal>>();
	}
}
