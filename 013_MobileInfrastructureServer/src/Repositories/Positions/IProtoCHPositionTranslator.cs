/*
 * Translates a ProtoCHPosition message into an ICIdPosition domain object.
 */
using Mobile.Domain.Copy.Positions;
using Core.Protobuf.JavaMirror.Messages;

namespace Mobile.Infrastructure.Server.Repositories.Positions;

public interface IProtoCHPositionTranslator
{
	ICIdPosition Translate(ProtoCHPosition protoPosition);
}
