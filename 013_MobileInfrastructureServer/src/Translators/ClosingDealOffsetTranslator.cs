/*
 * Builds a domain ClosingDealOffset from a protobuf light offset deal. It converts the filled
 * volume from cents, the execution timestamp from Unix milliseconds and the execution price from
 * double to decimal.
 */
using Mobile.Domain.Deals;
using Core.Container;
using Core.Protobuf.Common.Extensions;
using Core.Protobuf.Server.Common;
using Core.Tools.Time;

namespace Mobile.Infrastructure.Server.Translators;

[Export(typeof(IClosingDealOffsetTranslator))]
public class ClosingDealOffsetTranslator : IClosingDealOffsetTranslator
{
	public IClosingDealOffset ToDomain(ProtoLightOffsetDeal protoLightOffsetDeal)
	{
		return new ClosingDealOffset(protoLightOffsetDeal.DealId, protoLightOffsetDeal.FilledVolume.ToMoneyFromCents(), UnixTimeFormatHelper.GetDateTimeFromMilliseconds(protoLightOffsetDeal.ExecutionTimestamp), (decimal)protoLightOffsetDeal.ExecutionPrice);
	}
}
