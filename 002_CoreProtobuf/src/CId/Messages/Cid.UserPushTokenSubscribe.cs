/*
 * Declares the protobuf-net request and reply for subscribing a push registration token. The
 * request requires the token, an application id and an operating-system enum. It adds optional
 * localization and timezone fields, whose nullable backing fields record presence while the
 * getters return "" or 0. Both classes fall back to their own payload constant when unset and
 * report it as a uint through Common.IHasPayloadType; only the request implements logging.
 */
using ProtoBuf;
using System;
using System.ComponentModel;
using System.Diagnostics;

namespace Core.Protobuf.CId.Messages
{
    [ProtoContract]
    [DebuggerDisplay($"{nameof(ApplicationId)}:{{{nameof(ApplicationId)}}};{nameof(Localization)}:{{{nameof(Localization)}}};{nameof(PayloadType)}:{{{nameof(PayloadType)}}};{nameof(RegistrationToken)}:{{{nameof(RegistrationToken)}}};{nameof(System)}:{{{nameof(System)}}};{nameof(TimezoneShift)}:{{{nameof(TimezoneShift)}}}")]
    public class ProtoCIDv1UserPushTokenSubscribeReq : IExtensible, Common.ILoggableProtoObject, Common.IHasPayloadType
    {
        private IExtension __pbn__extensionData;
        private ProtoCHPayloadType? __pbn__PayloadType;
        /// <summary>
        /// Null in these backing fields means absent on the wire; the getters below hide that by
        /// returning "" or 0.
        /// </summary>
        private string __pbn__Localization;
        private long? __pbn__TimezoneShift;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing) =>
            Extensible.GetExtensionObject(ref this.__pbn__extensionData, createIfMissing);

        [ProtoMember(1, Name = "payloadType")]
        [DefaultValue(ProtoCHPayloadType.CID_V1_USER_PUSH_TOKEN_SUBSCRIBE_REQ)]
        public ProtoCHPayloadType PayloadType
        {
            get => this.__pbn__PayloadType ?? ProtoCHPayloadType.CID_V1_USER_PUSH_TOKEN_SUBSCRIBE_REQ;
            set => this.__pbn__PayloadType = value;
        }

        public bool ShouldSerializePayloadType() => this.__pbn__PayloadType.HasValue;
        public void ResetPayloadType() => this.__pbn__PayloadType = new ProtoCHPayloadType?();

        [ProtoMember(2, Name = "registrationToken", IsRequired = true)]
        public string RegistrationToken { get; set; }

        [ProtoMember(3, Name = "applicationId", IsRequired = true)]
        public string ApplicationId { get; set; }

        [ProtoMember(4, Name = "localization")]
        [DefaultValue("")]
        public string Localization
        {
            // Example: with Localization never set the getter returns "" and field 4 is omitted;
            // after Localization = "" it still returns "" but the field is written.
            get => this.__pbn__Localization ?? string.Empty;
            set => this.__pbn__Localization = value;
        }

        public bool ShouldSerializeLocalization() => this.__pbn__Localization != null;
        public void ResetLocalization() => this.__pbn__Localization = (string)null;

        /// <summary>
        /// Inside this class the simple name System binds to this property, not to the namespace,
        /// so any System.* type used here needs a global:: prefix. As a required enum, it is
        /// written even when it holds its zero value.
        /// </summary>
        [ProtoMember(5, Name = "system", IsRequired = true)]
        public ProtoCIDOperationSystem System { get; set; }

        [ProtoMember(6, Name = "timezoneShift")]
        public long TimezoneShift
        {
            // The value is signed, so negative shifts can be stored. An unset field reads as 0
            // with ShouldSerializeTimezoneShift false, unlike after assigning 0 explicitly.
            get => this.__pbn__TimezoneShift ?? 0L;
            set => this.__pbn__TimezoneShift = value;
        }

        public bool ShouldSerializeTimezoneShift() => this.__pbn__TimezoneShift.HasValue;

        public void ResetTimezoneShift() => this.__pbn__TimezoneShift = new long?();

        void Common.ILoggableProtoObject.Log(Common.IProtoLogBuilder builder)
        {
            // RegistrationToken is the one field routed through SecureProperty; the other required
            // fields use plain Property, and the optional fields pass their presence flags.
            builder
                .Property(ApplicationId, nameof(ApplicationId))
                .Property<string>(Localization, ShouldSerializeLocalization(), nameof(Localization))
                .SecureProperty(RegistrationToken, nameof(RegistrationToken))
                .Property(System, nameof(System))
                .Property<long>(TimezoneShift, ShouldSerializeTimezoneShift(), nameof(TimezoneShift));
        }

        uint Common.IHasPayloadType.PayloadType => (uint)PayloadType;
    }

    /// <summary>
    /// A reply holding only its payload type, which reads CID_V1_USER_PUSH_TOKEN_SUBSCRIBE_RES when
    /// unset.
    /// </summary>
    [ProtoContract]
    public class ProtoCIDv1UserPushTokenSubscribeRes : IExtensible, Common.IHasPayloadType
    {
        private IExtension __pbn__extensionData;
        private ProtoCHPayloadType? __pbn__PayloadType;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing) =>
            Extensible.GetExtensionObject(ref this.__pbn__extensionData, createIfMissing);

        [ProtoMember(1, Name = "payloadType")]
        [DefaultValue(ProtoCHPayloadType.CID_V1_USER_PUSH_TOKEN_SUBSCRIBE_RES)]
        public ProtoCHPayloadType PayloadType
        {
            get => this.__pbn__PayloadType ?? ProtoCHPayloadType.CID_V1_USER_PUSH_TOKEN_SUBSCRIBE_RES;
            set => this.__pbn__PayloadType = value;
        }

        public bool ShouldSerializePayloadType() => this.__pbn__PayloadType.HasValue;
        public void ResetPayloadType() => this.__pbn__PayloadType = new ProtoCHPayloadType?();

        uint Common.IHasPayloadType.PayloadType => (uint)PayloadType;
    }
}
