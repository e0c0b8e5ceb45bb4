/*
 * Converts a ProtoLightOffsetDeal protobuf message into a domain IClosingDealOffset.
 */
using Core.Protobuf.Server.Common;
using Mobile.Domain.Deals;

namespace Mobile.Infrastructure.Server.Translators;

public interface IClosingDealOffsetTranslator
{
	IClosingDealOffset ToDomain(ProtoLightOffsetDeal protoLightOffsetDeal);
}
