/*
 * Declares protobuf-net contracts for a request that carries a required access token and nickname
 * plus four optional strings, and for a response that carries only a payload type. The optional
 * strings follow one scheme: a null backing field means absent, the getter substitutes "", and the
 * matching ShouldSerialize method keeps the field off the wire until something is assigned. The
 * request's Log method feeds the token and nickname to SecureProperty and the optional strings to
 * Property with their set flags. Both messages keep unknown wire fields in extension data and
 * report their payload type as a uint through IHasPayloadType.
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
    public class ProtoCHCreateCtidFacebookReq : IExtensible, ILoggableProtoObject, IHasPayloadType
    {
        private IExtension __pbn__extensionData;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// Stays unset until assigned. Reading gives CH_CREATE_CTID_FACEBOOK_REQ, but only an
        /// explicit assignment makes field 1 serialise.
        /// </summary>
        private ProtoCHPayloadType? __pbn__PayloadType;
        [global::ProtoBuf.ProtoMember(1, Name = "payloadType")]
        [global::System.ComponentModel.DefaultValue(ProtoCHPayloadType.CH_CREATE_CTID_FACEBOOK_REQ)]
        public ProtoCHPayloadType PayloadType { get => __pbn__PayloadType ?? ProtoCHPayloadType.CH_CREATE_CTID_FACEBOOK_REQ; set => __pbn__PayloadType = value; }
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = default;

        /// <summary>
        /// Required fields 2 and 3 are plain auto-properties without presence tracking, unlike
        /// fields 4 to 7 below.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, Name = "accessToken", IsRequired = true)]
        public string AccessToken { get; set; }

        [global::ProtoBuf.ProtoMember(3, Name = "nickname", IsRequired = true)]
        public string Nickname { get; set; }

        /// <summary>
        /// For example, AppName = "" makes ShouldSerializeAppName true and field 4 goes out empty.
        /// ResetAppName puts null back, the field is skipped, and AppName still reads "".
        /// </summary>
        private string __pbn__AppName;
        [global::ProtoBuf.ProtoMember(4, Name = "appName")]
        [global::System.ComponentModel.DefaultValue("")]
        public string AppName { get => __pbn__AppName ?? ""; set => __pbn__AppName = value; }
        public bool ShouldSerializeAppName() => __pbn__AppName != null;
        public void ResetAppName() => __pbn__AppName = null;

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
        /// Clid uses the same null-means-absent scheme at field 7. In the auth request, where there
        /// is no nickname, clid is field 6 instead.
        /// </summary>
        private string __pbn__Clid;
        [global::ProtoBuf.ProtoMember(7, Name = "clid")]
        [global::System.ComponentModel.DefaultValue("")]
        public string Clid { get => __pbn__Clid ?? ""; set => __pbn__Clid = value; }
        public bool ShouldSerializeClid() => __pbn__Clid != null;
        public void ResetClid() => __pbn__Clid = null;

        /// <summary>
        /// Each optional string goes in with its ShouldSerialize result, because its getter alone
        /// returns "" both when the field is unset and when it is set to empty; PayloadType is not
        /// logged.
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
    public class ProtoCHCreateCtidFacebookRes : IExtensible, IHasPayloadType
    {
        private IExtension __pbn__extensionData;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// The response has no members of its own past field 1 and no Log method; other fields sent
        /// with it are kept only in extension data.
        /// </summary>
        private ProtoCHPayloadType? __pbn__PayloadType;
        [global::ProtoBuf.ProtoMember(1, Name = "payloadType")]
        [global::System.ComponentModel.DefaultValue(ProtoCHPayloadType.CH_CREATE_CTID_FACEBOOK_RES)]
        public ProtoCHPayloadType PayloadType { get => __pbn__PayloadType ?? ProtoCHPayloadType.CH_CREATE_CTID_FACEBOOK_RES; set => __pbn__PayloadType = value; }
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = default;
        uint IHasPayloadType.PayloadType => Convert.ToUInt32(PayloadType);
    }
}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
