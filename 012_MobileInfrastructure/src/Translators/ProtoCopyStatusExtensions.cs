/*
 * Three switch-based maps, each from one server enum to its app counterpart: a provider's started
 * or stopped state, its privacy setting and a follower's state. No server value falls back to a
 * default; the exception carries the unmapped value as its actual value.
 */
using System;
using Core.Protobuf.JavaMirror.Messages;
using Mobile.Domain.Copy.Followers;
using Mobile.Domain.Copy.StrategyProviders;

namespace Mobile.Infrastructure.Translators
{
    /// <summary>
    /// Copy-trading states from the server to the app. Unknown server values throw, so a new state
    /// fails translation visibly.
    /// </summary>
    public static class ProtoCopyStatusExtensions
    {
        public static StrategyProviderStatus ToDomain(this ProtoJMProviderStatus self)
        {
            switch (self)
            {
                case ProtoJMProviderStatus.PROVIDER_STARTED:
                    return StrategyProviderStatus.Started;
                case ProtoJMProviderStatus.PROVIDER_STOPPED:
                    return StrategyProviderStatus.Stopped;
                default:
                    // The value passed as actualValue appears in the exception message, showing
                    // which server value arrived.
                    throw new ArgumentOutOfRangeException(nameof(self), self, null);
            }
        }

        /// <summary>
        /// A strategy hidden from search can only be found through its invite link, as an
        /// invite-only one.
        /// </summary>
        public static PrivacySettings ToDomain(this ProtoJMPrivacySettings self)
        {
            // Two server values fold into one app value, so after translation the app cannot tell
            // a hidden strategy from an invite-only one.
            switch (self)
            {
                case ProtoJMPrivacySettings.NO_LIMITS:
                    return PrivacySettings.NoLimits;
                case ProtoJMPrivacySettings.HIDE_FROM_SEARCH:
                case ProtoJMPrivacySettings.INVITE_ONLY:
                    return PrivacySettings.InviteLink;
                default:
                    throw new ArgumentOutOfRangeException(nameof(self), self, null);
            }
        }

        /// <summary>
        /// One to one across five states, including Stopping, Error and Deleted; any other follower
        /// status throws.
        /// </summary>
        public static FollowerStatus ToDomain(this ProtoCHStrategyFollowerStatus self)
        {
            switch (self)
            {
                case ProtoCHStrategyFollowerStatus.Started:
                    return FollowerStatus.Started;
                case ProtoCHStrategyFollowerStatus.Stopping:
                    return FollowerStatus.Stopping;
                case ProtoCHStrategyFollowerStatus.Stopped:
                    return FollowerStatus.Stopped;
                case ProtoCHStrategyFollowerStatus.Error:
                    return FollowerStatus.Error;
                case ProtoCHStrategyFollowerStatus.Deleted:
                    return FollowerStatus.Deleted;
                default:
                    throw new ArgumentOutOfRangeException(nameof(self), self, null);
            }
        }
    }
}
