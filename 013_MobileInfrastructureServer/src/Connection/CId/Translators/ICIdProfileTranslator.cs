/*
 * Converts a ProtoCHCtidProfile protobuf message into the CIdUserProfile domain object.
 */
using Core.Protobuf.CId.Messages;
using Mobile.Domain.CId.Account;

namespace Mobile.Infrastructure.Server.Connection.CId.Translators;

public interface ICIdProfileTranslator
{
    CIdUserProfile ToDomain( ProtoCHCtidProfile protoObject );
}
