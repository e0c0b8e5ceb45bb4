/*
 * Converts a protobuf introducing broker deal into the PartnerDeal domain object.
 */
using Mobile.Domain.Partner;
using Core.Protobuf.Server.Common;

namespace Mobile.Infrastructure.Server.Partners.History;

public interface IPartnerDealTranslator
{
    PartnerDeal ToDomain( ProtoIntroducingBrokerDeal protoObject );
}
