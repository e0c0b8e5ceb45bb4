/*
 * Defines the request that carries a device's RegistrationToken plus optional System,
 * TimezoneShift, ApplicationId and PreferredLanguage, serialized by protobuf-net. Only the token
 * is required. Every other member is backed by a nullable field, so ShouldSerialize can tell set
 * from unset. Unset values read as 0, the enum's zero value or an empty string. Log sends the
 * token through SecureProperty and each optional member with its set flag.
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
    /// Registers the push token of a device whose user has not signed in yet.
    /// </summary>
    [ProtoContract()]
    [DebuggerDisplay("ApplicationId:{ApplicationId};PreferredLanguage:{PreferredLanguage};RegistrationToken:{RegistrationToken};System:{System};TimezoneShift:{TimezoneShift}")]
    public class ProtoCIDUnauthorizedClientSubscribePushTokenReq : IExtensible, IHasPayloadType, ILoggableProtoObject
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, Name = @"payloadType")]
        [DefaultValue(ProtoCHPayloadType.CID_UNAUTHORIZED_CLIENT_SUBSCRIBE_PUSH_TOKEN_REQ)]
        public ProtoCHPayloadType PayloadType
        {
            get => __pbn__PayloadType ?? ProtoCHPayloadType.CID_UNAUTHORIZED_CLIENT_SUBSCRIBE_PUSH_TOKEN_REQ;
            set => __pbn__PayloadType = value;
        }
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;
        private ProtoCHPayloadType? __pbn__PayloadType;

        /// <summary>
        /// Required, so it is written on every serialization. It has no getter fallback, so a token
        /// that was never assigned stays null.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"registrationToken")]
        public string RegistrationToken { get; set; }

        [ProtoMember(3, Name = @"system")]
        public ProtoCIDOperationSystem System
        {
            // An unset System returns default(ProtoCIDOperationSystem), the enum's zero value,
            // whether or not a member is named zero. Check ShouldSerializeSystem to know whether
            // the sender supplied it.
            get => __pbn__System.GetValueOrDefault();
            set => __pbn__System = value;
        }
        public bool ShouldSerializeSystem() => __pbn__System != null;
        public void ResetSystem() => __pbn__System = null;
        private ProtoCIDOperationSystem? __pbn__System;

        /// <summary>
        /// Milliseconds.
        /// </summary>
        [ProtoMember(4, Name = @"timezoneShift")]
        public long TimezoneShift
        {
            // An unset shift reads as 0, the same as an explicit shift of 0. For example,
            // TimezoneShift = 0 sets the flag and writes field 4, while a fresh instance writes
            // nothing for it.
            get => __pbn__TimezoneShift.GetValueOrDefault();
            set => __pbn__TimezoneShift = value;
        }
        public bool ShouldSerializeTimezoneShift() => __pbn__TimezoneShift != null;
        public void ResetTimezoneShift() => __pbn__TimezoneShift = null;
        private long? __pbn__TimezoneShift;

        [ProtoMember(5, Name = @"applicationId")]
        [DefaultValue("")]
        public string ApplicationId
        {
            get => __pbn__ApplicationId ?? "";
            set => __pbn__ApplicationId = value;
        }
        /// <summary>
        /// The string members use null to mean unset: ApplicationId = "" still sets this flag, and
        /// ResetApplicationId clears it.
        /// </summary>
        public bool ShouldSerializeApplicationId() => __pbn__ApplicationId != null;
        public void ResetApplicationId() => __pbn__ApplicationId = null;
        private string __pbn__ApplicationId;

        [ProtoMember(6, Name = @"preferredLanguage")]
        [DefaultValue("")]
        public string PreferredLanguage
        {
            get => __pbn__PreferredLanguage ?? "";
            set => __pbn__PreferredLanguage = value;
        }
        public bool ShouldSerializePreferredLanguage() => __pbn__PreferredLanguage != null;
        public void ResetPreferredLanguage() => __pbn__PreferredLanguage = null;
        private string __pbn__PreferredLanguage;

        uint IHasPayloadType.PayloadType => (uint)PayloadType;

        public void Log(IProtoLogBuilder builder)
        {
            // Only the token goes through SecureProperty. The optional members pass their
            // ShouldSerialize result, so the builder receives which of them were set.
            builder.SecureProperty(RegistrationToken, nameof(RegistrationToken))
                .Property(System, ShouldSerializeSystem(), nameof(System))
                .Property(TimezoneShift, ShouldSerializeTimezoneShift(), nameof(TimezoneShift))
                .Property(ApplicationId, ShouldSerializeApplicationId(), nameof(ApplicationId))
                .Property(PreferredLanguage, ShouldSerializePreferredLanguage(), nameof(PreferredLanguage));
        }
    }
}
