/*
 * Translates a ProtoJMDeal server message into a copy deal domain object.
 */
using Mobile.Domain.Copy.StrategyProviders.History;
using Core.Protobuf.JavaMirror.Messages;

namespace Mobile.Infrastructure.Server.Repositories.Copy.History;

public interface ICopyDealTranslator
{
	ICopyDeal Translate(ProtoJMDeal protoJMDeal);
}
