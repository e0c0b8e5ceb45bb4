/*
 * Declares protobuf-net contracts for a request carrying a required access token and nickname plus
 * four optional strings at fields 4 to 7, and for a response carrying only its payload type. The
 * request matches the Facebook create request field for field, and its logging matches too; only
 * the payload type constants differ. If PayloadType is never assigned, field 1 is omitted, so the
 * two requests can encode to identical bytes. Unknown wire fields are kept in extension data.
 */
using ProtoBuf;
using System;
using System.ComponentModel;
using System.Diagnostics;
using Core.Protobuf.Common;

#pragma warning disable CS1591, CS0612, CS3021, IDE1006

namespace Core.Protobuf.CId.Messages
{
    [ProtoContract()]
    [DebuggerDisplay("AccessToken:{AccessToken};AppName:{AppName};BrokerName:{BrokerName};Clid:{Clid};DeviceName:{DeviceName};Nickname:{Nickname};PayloadType:{PayloadType}")]
    public class ProtoCHCreateCtidGoogleReq : IExtensible, ILoggableProtoObject, IHasPayloadType
    {
        private IExtension __pbn__extensionData;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// Null until assigned, so field 1 is omitted by default; the CH_CREATE_CTID_GOOGLE_REQ
        /// fallback exists only when the property is read in memory.
        /// </summary>
        private ProtoCHPayloadType? __pbn__PayloadType;
        [global::ProtoBuf.ProtoMember(1, Name = "payloadType")]
        [global::System.ComponentModel.DefaultValue(ProtoCHPayloadType.CH_CREATE_CTID_GOOGLE_REQ)]
        public ProtoCHPayloadType PayloadType { get => __pbn__PayloadType ?? ProtoCHPayloadType.CH_CREATE_CTID_GOOGLE_REQ; set => __pbn__PayloadType = value; }
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = default;

        /// <summary>
        /// Fields 2 and 3 are required auto-properties; they have no ShouldSerialize pair and
        /// default to null, not "".
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, Name = "accessToken", IsRequired = true)]
        public string AccessToken { get; set; }

        [global::ProtoBuf.ProtoMember(3, Name = "nickname", IsRequired = true)]
        public string Nickname { get; set; }

        private string __pbn__AppName;
        [global::ProtoBuf.ProtoMember(4, Name = "appName")]
        [global::System.ComponentModel.DefaultValue("")]
        public string AppName { get => __pbn__AppName ?? ""; set => __pbn__AppName = value; }
        public bool ShouldSerializeAppName() => __pbn__AppName != null;
        public void ResetAppName() => __pbn__AppName = null;

        /// <summary>
        /// Reading DeviceName never returns null; call ShouldSerializeDeviceName to learn whether a
        /// value was actually supplied.
        /// </summary>
        private string __pbn__DeviceName;
        [global::ProtoBuf.ProtoMember(5, Name = "deviceName")]
        [global::System.ComponentModel.DefaultValue("")]
        public string DeviceName { get => __pbn__DeviceName ?? ""; set => __pbn__DeviceName = value; }
        public bool ShouldSerializeDeviceName() => __pbn__DeviceName != null;
        public void ResetDeviceName() => __pbn__DeviceName = null;

        private string __pbn__BrokerName;
        [global::ProtoBuf.ProtoMember(6, Name = "brokerName")]
        [global::System.ComponentModel.DefaultValue("")]
        public string BrokerName { get => __pbn__BrokerName ?? ""; set => __pbn__BrokerName = value; }
        public bool ShouldSerializeBrokerName() => __pbn__BrokerName != null;
        public void ResetBrokerName() => __pbn__BrokerName = null;

        /// <summary>
        /// Field 7 is the last of the four optional strings; ResetClid returns it to the absent
        /// state, so it is skipped on serialisation.
        /// </summary>
        private string __pbn__Clid;
        [global::ProtoBuf.ProtoMember(7, Name = "clid")]
        [global::System.ComponentModel.DefaultValue("")]
        public string Clid { get => __pbn__Clid ?? ""; set => __pbn__Clid = value; }
        public bool ShouldSerializeClid() => __pbn__Clid != null;
        public void ResetClid() => __pbn__Clid = null;

        /// <summary>
        /// AccessToken and Nickname go through SecureProperty, and the optional strings through
        /// Property with their set flags; PayloadType is not logged.
        /// </summary>
        void ILoggableProtoObject.Log(IProtoLogBuilder builder) => _ = builder
            .SecureProperty(AccessToken, nameof(AccessToken))
            .Property(AppName, ShouldSerializeAppName(), nameof(AppName))
            .Property(BrokerName, ShouldSerializeBrokerName(), nameof(BrokerName))
            .Property(Clid, ShouldSerializeClid(), nameof(Clid))
            .Property(DeviceName, ShouldSerializeDeviceName(), nameof(DeviceName))
            .SecureProperty(Nickname, nameof(Nickname));

        uint IHasPayloadType.PayloadType => Convert.ToUInt32(PayloadType);
    }

    [ProtoContract()]
    public class ProtoCHCreateCtidGoogleRes : IExtensible, IHasPayloadType
    {
        private IExtension __pbn__extensionData;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// The response uses the same unset-means-omitted payload type, falling back to
        /// CH_CREATE_CTID_GOOGLE_RES when read.
        /// </summary>
        private ProtoCHPayloadType? __pbn__PayloadType;
        [global::ProtoBuf.ProtoMember(1, Name = "payloadType")]
        [global::System.ComponentModel.DefaultValue(ProtoCHPayloadType.CH_CREATE_CTID_GOOGLE_RES)]
        public ProtoCHPayloadType PayloadType { get => __pbn__PayloadType ?? ProtoCHPayloadType.CH_CREATE_CTID_GOOGLE_RES; set => __pbn__PayloadType = value; }
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = default;
        /// <summary>
        /// Convert.ToUInt32 works on the boxed enum and throws OverflowException if the underlying
        /// value is negative.
        /// </summary>
        uint IHasPayloadType.PayloadType => Convert.ToUInt32(PayloadType);
    }
}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
