/*
 * Turns a raw protobuf deal into a closing light deal in three steps: translate it to a domain
 * deal, request that deal's offsets, then combine both through the closing-deal translator. Any
 * failed step yields a bare Error that does not say which step failed. This includes a deal that
 * does not close a position and a deal with no offsets.
 */
using System.Threading.Tasks;
using Mobile.Domain.Deals;
using Core.Container;
using Core.Protobuf.Server.Common;
using Core.Tools.Cancellation;
using Core.Tools.Tasks;

namespace Mobile.Infrastructure.Server.Translators;

[Export(typeof(IClosingProtoDealToLightDealTranslator))]
public sealed class ClosingProtoDealToLightDealTranslator : IClosingProtoDealToLightDealTranslator
{
	private readonly IClosingDealToLightDealTranslator _closingDealToLightDealTranslator;

	private readonly IDealOffsetsRequester _dealOffsetsRequester;

	private readonly IProtoDealToDealTranslator _protoDealToDealTranslator;

	public ClosingProtoDealToLightDealTranslator(IDealOffsetsRequester dealOffsetsRequester, IProtoDealToDealTranslator protoDealToDealTranslator, IClosingDealToLightDealTranslator closingDealToLightDealTranslator)
	{
		_dealOffsetsRequester = dealOffsetsRequester;
		_protoDealToDealTranslator = protoDealToDealTranslator;
		_closingDealToLightDealTranslator = closingDealToLightDealTranslator;
	}

	public async Task<Result<IClosingLightDeal>> TranslateAsync(ProtoDeal protoDeal, IPublicCancellationToken publicCancellationToken)
	{
		// The conditions short-circuit from left to right. Offsets are therefore requested only
		// for deals that translated successfully and have a Close position impact.
		if (await _protoDealToDealTranslator.TranslateAsync(protoDeal, publicCancellationToken) is Ok<IDeal> { Value: var value } && value.PositionImpact == PositionImpact.Close && await _dealOffsetsRequester.RequestDealOffsetList(value.Id, publicCancellationToken) is Ok<IDealOffsets> { Value: var value2 })
		{
			IClosingLightDeal closingLightDeal = _closingDealToLightDealTranslator.ToClosingLightDeal(value, value2.IntoClosingDealOffsetArray());
			if (closingLightDeal != null)
			{
				return new Ok<IClosingLightDeal>(closingLightDeal);
			}
		}
		return new Error<IClosingLightDeal>();
	}
}
