/*
 * Converts a protobuf introduced trader into the IntroducedTrader domain object.
 */
using Mobile.Domain.Partner;
using Core.Protobuf.Server.Common;

namespace Mobile.Infrastructure.Server.Partners.IntroducedTraders;

public interface IIntroducedTraderTranslator
{
    IntroducedTrader ToDomain( ProtoIntroducedTrader protoObject );
}
