/*
 * Builds CIdAuthEventArgs from one of two inputs: a protobuf auth event from the server, or a
 * successful external-token authentication result combined with the external token type.
 */
using Core.Container;
using Core.Protobuf.CId.Messages;
using Core.Tools.Extensions;
using Mobile.Domain.CId.Authentication;
using Mobile.Domain.Connection;
using Mobile.Domain.Translators;
using Mobile.Infrastructure.Server.Connection.CId.Authentication.Protobuf;
using Mobile.Infrastructure.Server.Extensions;
using System;

namespace Mobile.Infrastructure.Server.Connection.CId.Translators
{
    [Export(InstanceKind.PerDependency, typeof(ICIdAuthEventTranslator))]
    public class CIdAuthEventTranslator : ICIdAuthEventTranslator
    {
        public CIdAuthEventArgs ToDomain(ProtoCHCtidAuthEvent proto)
        {
            // An unset preferred language becomes null. The event counts as a first authentication
            // when the profile carries no last-login timestamp.
            return new CIdAuthEventArgs(
                    proto.OneTimeAuthToken,
                    proto.SignupType.ToHubExternalAuthMethod(),
                    proto.ClientAgent,
                    proto.Profile.UserId,
                    proto.Profile.Email,
                    proto.Profile.ShouldSerializePreferredLanguage() ? proto.Profile.PreferredLanguage : null,
                    IsFirstAuthentication: !proto.Profile.ShouldSerializeUtcLastLoginTimestamp(),
                    InAppToken:proto.InappToken);
        }

        public CIdAuthEventArgs ToDomain(CIdExternalTokenAuthenticationResult result, ExternalTokenType externalTokenType)
        {
            if (!result.Succeed)
            {
                // Only successful results can be translated; a failed result throws
                // NotSupportedException instead of yielding partial arguments.
                throw new NotSupportedException();
            }

            var userProfile = result.Profile.NotNull();

            // This path has no client agent, preferred language or in-app token, so those are
            // null; newness comes from the result itself.
            return new CIdAuthEventArgs(
                userProfile.AuthToken, 
                externalTokenType.ToAuthMethod(),
                null,
                userProfile.UserId,
                userProfile.Email,
                null,
                IsFirstAuthentication: result.IsNewlyCreated,
                InAppToken: null);
        }
    }
}
