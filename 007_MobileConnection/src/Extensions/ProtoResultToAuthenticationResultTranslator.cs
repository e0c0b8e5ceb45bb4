/*
 * Maps server error responses to authentication errors: the current form looks up the string error
 * code, and the legacy form looks up the ProtoResultCode enum. Codes missing from a table map to
 * that enum's default value, so callers cannot tell an unknown code apart from the default member.
 */
using System.Collections.Generic;
using Core.Protobuf.Common;
using Core.Protobuf.Server.Common;
using Core.Tools.Extensions;
using Mobile.Domain.Connection;

namespace Mobile.Connection.Extensions;

public static class ProtoResultToAuthenticationResultTranslator
{
    /// <summary>
    /// Revoked tokens, invalid data and invalid requests all collapse to TokenInvalid; an expired
    /// token is the only token code kept separate.
    /// </summary>
    private static readonly Dictionary<string, AuthenticationError> _protoToDomainDictionary = new()
    {
        ["RET_TOKEN_EXPIRED"] = AuthenticationError.TokenExpired,
        ["RET_TOKEN_REVOKED"] = AuthenticationError.TokenInvalid,
        ["RET_INVALID_DATA"] = AuthenticationError.TokenInvalid,
        ["INVALID_REQUEST"] = AuthenticationError.TokenInvalid,
        ["RET_ACCOUNT_DISABLED"] = AuthenticationError.AccountDisabled,
        ["ALREADY_LOGGED_IN"] = AuthenticationError.SessionInvalid
    };

    private static readonly Dictionary<ProtoResultCode, LegacyAuthenticationError> _legacyProtoToDomainDictionary = new()
    {
        [ProtoResultCode.RET_ACCOUNT_DISABLED] = LegacyAuthenticationError.AccountDisabled,
        [ProtoResultCode.RET_TOKEN_REVOKED] = LegacyAuthenticationError.TokenRevoked,
        [ProtoResultCode.RET_ACCESS_DENIED] = LegacyAuthenticationError.AccessDenied,
        [ProtoResultCode.RET_INVALID_DATA] = LegacyAuthenticationError.TokenRevoked,
        [ProtoResultCode.INVALID_REQUEST] = LegacyAuthenticationError.TokenRevoked,
        [ProtoResultCode.ALREADY_LOGGED_IN] = LegacyAuthenticationError.SameTraderLogin
    };
    
    public static AuthenticationError
        ToAuthenticationResult(this IErrorResponse errorResponse)
        => _protoToDomainDictionary.GetItemOrDefault(errorResponse.ErrorCode, default(AuthenticationError));

    public static LegacyAuthenticationError
        ToLegacyAuthenticationResult(this IProtoTraderAuthErrorResponse errorResponse)
    {
        // A token error response carrying RET_ACCESS_DENIED becomes NoAccount before the table is
        // consulted. Other response types with the same code still get AccessDenied from the
        // table.
        if (errorResponse is ProtoTraderAuthTokenErrorRes
            {
                ErrorCode: ProtoResultCode.RET_ACCESS_DENIED
            })
        {
            return LegacyAuthenticationError.NoAccount;
        }

        return _legacyProtoToDomainDictionary.GetItemOrDefault(errorResponse.ErrorCode, default(LegacyAuthenticationError));
    }
}
