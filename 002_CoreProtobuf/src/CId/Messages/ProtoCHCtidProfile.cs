/*
 * Carries a user's profile as a protobuf-net message: a required numeric user id plus optional
 * strings, a flag and two timestamps, and hands it to a log builder. Each optional field keeps a
 * nullable backing field, so the class can tell "never set" from "set to the default". The getter
 * hides that difference, while the ShouldSerialize and Reset pair exposes and clears it. Log uses
 * the same presence checks, so logging and the wire agree on which fields exist.
 */
using Core.Protobuf.Common;
using Core.Protobuf.Server.Interfaces;
using ProtoBuf;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;

namespace Core.Protobuf.CId.Messages
{
    /// <summary>
    /// The profile of a cTrader ID user, with the token that signs the user in.
    /// </summary>
    [ProtoContract()]
    [DebuggerDisplay("AuthToken:{AuthToken};Email:{Email};IsEmailConfirmed:{IsEmailConfirmed};Nickname:{Nickname};PreferredLanguage:{PreferredLanguage};UserId:{UserId};UtcLastLoginTimestamp:{UtcLastLoginTimestamp};UtcRegistrationTimestamp:{UtcRegistrationTimestamp}")]
    public class ProtoCHCtidProfile : IExtensible, ILoggableProtoObject
    {
        /// <summary>
        /// Holds fields read from the wire that this class has no member for, so they survive a
        /// read-then-write round trip; Extensible.GetExtensionObject creates it lazily, and only
        /// when createIfMissing is true.
        /// </summary>
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// Required, so protobuf-net always writes it, even when it is 0; it has no presence
        /// tracking, unlike the fields below.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"userId")]
        public long UserId { get; set; }

        [ProtoMember(2, Name = @"nickname")]
        [DefaultValue("")]
        public string Nickname
        {
            // Returns "" when unset, so callers never see null; ShouldSerializeNickname still
            // reports false in that case and the field is left off the wire.
            get => __pbn__Nickname ?? "";
            set => __pbn__Nickname = value;
        }
        /// <summary>
        /// protobuf-net finds this by naming convention; setting Nickname to "" makes it true, so
        /// an explicit empty string is still written, while assigning null through the setter has
        /// the same effect as ResetNickname.
        /// </summary>
        public bool ShouldSerializeNickname() => __pbn__Nickname != null;
        public void ResetNickname() => __pbn__Nickname = null;
        private string __pbn__Nickname;

        [ProtoMember(3, Name = @"email")]
        [DefaultValue("")]
        public string Email
        {
            get => __pbn__Email ?? "";
            set => __pbn__Email = value;
        }
        public bool ShouldSerializeEmail() => __pbn__Email != null;
        public void ResetEmail() => __pbn__Email = null;
        private string __pbn__Email;

        [ProtoMember(4, Name = @"authToken")]
        [DefaultValue("")]
        public string AuthToken
        {
            get => __pbn__AuthToken ?? "";
            set => __pbn__AuthToken = value;
        }
        public bool ShouldSerializeAuthToken() => __pbn__AuthToken != null;
        public void ResetAuthToken() => __pbn__AuthToken = null;
        private string __pbn__AuthToken;

        [ProtoMember(5, Name = @"isEmailConfirmed")]
        public bool IsEmailConfirmed
        {
            // An unset flag reads as false; ShouldSerializeIsEmailConfirmed is what separates that
            // from an explicit false.
            get => __pbn__IsEmailConfirmed.GetValueOrDefault();
            set => __pbn__IsEmailConfirmed = value;
        }
        public bool ShouldSerializeIsEmailConfirmed() => __pbn__IsEmailConfirmed != null;
        public void ResetIsEmailConfirmed() => __pbn__IsEmailConfirmed = null;
        private bool? __pbn__IsEmailConfirmed;

        [ProtoMember(6, Name = @"utcRegistrationTimestamp")]
        public long UtcRegistrationTimestamp
        {
            // An unset time reads as 0, so 0 alone doesn't show whether a time was sent; Log
            // passes the presence check alongside the value for that reason.
            get => __pbn__UtcRegistrationTimestamp.GetValueOrDefault();
            set => __pbn__UtcRegistrationTimestamp = value;
        }
        public bool ShouldSerializeUtcRegistrationTimestamp() => __pbn__UtcRegistrationTimestamp != null;
        public void ResetUtcRegistrationTimestamp() => __pbn__UtcRegistrationTimestamp = null;
        private long? __pbn__UtcRegistrationTimestamp;

        [ProtoMember(7, Name = @"preferredLanguage")]
        [DefaultValue("")]
        public string PreferredLanguage
        {
            get => __pbn__PreferredLanguage ?? "";
            set => __pbn__PreferredLanguage = value;
        }
        public bool ShouldSerializePreferredLanguage() => __pbn__PreferredLanguage != null;
        public void ResetPreferredLanguage() => __pbn__PreferredLanguage = null;
        private string __pbn__PreferredLanguage;

        [ProtoMember(8, Name = @"utcLastLoginTimestamp")]
        public long UtcLastLoginTimestamp
        {
            get => __pbn__UtcLastLoginTimestamp.GetValueOrDefault();
            set => __pbn__UtcLastLoginTimestamp = value;
        }
        public bool ShouldSerializeUtcLastLoginTimestamp() => __pbn__UtcLastLoginTimestamp != null;
        public void ResetUtcLastLoginTimestamp() => __pbn__UtcLastLoginTimestamp = null;
        private long? __pbn__UtcLastLoginTimestamp;

        /// <summary>
        /// Chains one call per field in field-number order, passing each optional field with its
        /// ShouldSerialize result so the builder knows whether it was set. AuthToken goes through
        /// SecureProperty and both timestamps through TimestampProperty instead of the plain
        /// Property call. UserId has no presence flag because it is required.
        /// </summary>
        public void Log(IProtoLogBuilder builder)
        {
            builder.Property(UserId, nameof(UserId))
                .Property(Nickname, ShouldSerializeNickname(), nameof(Nickname))
                .Property(Email, ShouldSerializeEmail(), nameof(Email))
                .SecureProperty(AuthToken, ShouldSerializeAuthToken(), nameof(AuthToken))
                .Property(IsEmailConfirmed, ShouldSerializeIsEmailConfirmed(), nameof(IsEmailConfirmed))
                .TimestampProperty(UtcRegistrationTimestamp, ShouldSerializeUtcRegistrationTimestamp(), nameof(UtcRegistrationTimestamp))
                .Property(PreferredLanguage, ShouldSerializePreferredLanguage(), nameof(PreferredLanguage))
                .TimestampProperty(UtcLastLoginTimestamp, ShouldSerializeUtcLastLoginTimestamp(), nameof(UtcLastLoginTimestamp));
        }
    }
}
