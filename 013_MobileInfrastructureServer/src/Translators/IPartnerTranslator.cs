/*
 * Converts a ProtoIntroducingBroker protobuf message into the domain IPartner type.
 */
using Core.Protobuf.Server.Common;
using Mobile.Domain.Partner;

namespace Mobile.Infrastructure.Server.Translators;

public interface IPartnerTranslator
{
    IPartner ToDomain(ProtoIntroducingBroker proto);
}
