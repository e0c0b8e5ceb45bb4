/*
 * Maps a server error code string to an OperationResult. It parses the string case-insensitively
 * into ProtoCSErrorCode and picks out two known codes. Unparsable strings and all other codes
 * become UnknownError.
 */
using System;
using Core.Container;
using Core.Protobuf.Server.Common;
using Mobile.Domain.Connection;

namespace Mobile.Connection.Connection.ServerRequests
{
    [Export(InstanceKind.Transient, typeof(IProtoErrorCodeTranslator))]
    public sealed class ProtoErrorCodeTranslator : IProtoErrorCodeTranslator
    {
        public OperationResult Translate(string errorCode)
        {
            // Case-insensitive, so "tgg_invalid_session_id" maps to InvalidSession just like the
            // upper-case name.
            if (Enum.TryParse(errorCode, true, out ProtoCSErrorCode protoErrorCode))
            {
                switch (protoErrorCode)
                {
                    case ProtoCSErrorCode.TGG_INVALID_SESSION_ID:
                        return OperationResult.InvalidSession;
                    case ProtoCSErrorCode.TGG_HYSTERISIS:
                        return OperationResult.Hysteresis;
                }
            }

            return OperationResult.UnknownError;
        }
    }
}
