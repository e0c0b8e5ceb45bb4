/*
 * Translates CId authentication outcomes into CIdAuthEventArgs, either from a protobuf auth event
 * or from an external-token authentication result paired with its token type.
 */
using System.Diagnostics.CodeAnalysis;
using Core.Protobuf.CId.Messages;
using Mobile.Domain.CId.Authentication;
using Mobile.Domain.Connection;

namespace Mobile.Infrastructure.Server.Connection.CId.Translators;

public interface ICIdAuthEventTranslator
{
    CIdAuthEventArgs ToDomain( ProtoCHCtidAuthEvent proto );
    [SuppressMessage("ReSharper", "UnusedParameterInPartiallyImplementedType", Justification = "partially implemented so far")]
    CIdAuthEventArgs ToDomain( CIdExternalTokenAuthenticationResult result, ExternalTokenType externalTokenType );
}
