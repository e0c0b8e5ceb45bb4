/*
 * Declares protobuf-net contracts for a request carrying a required access token and four optional
 * strings, and for a response returning a required ProtoCHCtidProfile at field 2. The request has
 * no nickname, so its optional strings sit one field number lower than in the create requests, at
 * 3 to 6. Each optional string is absent while its backing field is null, reads as "", and is
 * written only after assignment. Both messages implement ILoggableProtoObject and IHasPayloadType
 * and keep unknown wire fields in extension data.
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
    [DebuggerDisplay("AccessToken:{AccessToken};AppName:{AppName};BrokerName:{BrokerName};Clid:{Clid};DeviceName:{DeviceName};PayloadType:{PayloadType}")]
    public class ProtoCHAuthCtidFacebookReq : IExtensible, ILoggableProtoObject, IHasPayloadType
    {
        private IExtension __pbn__extensionData;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// The nullable backing field separates an absent field 1 from one explicitly set to
        /// CH_AUTH_CTID_FACEBOOK_REQ. Both read the same, but only the assigned one is written.
        /// </summary>
        private ProtoCHPayloadType? __pbn__PayloadType;
        [global::ProtoBuf.ProtoMember(1, Name = "payloadType")]
        [global::System.ComponentModel.DefaultValue(ProtoCHPayloadType.CH_AUTH_CTID_FACEBOOK_REQ)]
        public ProtoCHPayloadType PayloadType { get => __pbn__PayloadType ?? ProtoCHPayloadType.CH_AUTH_CTID_FACEBOOK_REQ; set => __pbn__PayloadType = value; }
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = default;

        /// <summary>
        /// Required and untracked: AccessToken has no ShouldSerialize method, so an unassigned
        /// token reads as null.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, Name = "accessToken", IsRequired = true)]
        public string AccessToken { get; set; }

        private string __pbn__AppName;
        [global::ProtoBuf.ProtoMember(3, Name = "appName")]
        [global::System.ComponentModel.DefaultValue("")]
        public string AppName { get => __pbn__AppName ?? ""; set => __pbn__AppName = value; }
        public bool ShouldSerializeAppName() => __pbn__AppName != null;
        public void ResetAppName() => __pbn__AppName = null;

        /// <summary>
        /// Follows the same null-means-absent scheme as AppName; assigning null after a value has
        /// the same effect as ResetDeviceName.
        /// </summary>
        private string __pbn__DeviceName;
        [global::ProtoBuf.ProtoMember(4, Name = "deviceName")]
        [global::System.ComponentModel.DefaultValue("")]
        public string DeviceName { get => __pbn__DeviceName ?? ""; set => __pbn__DeviceName = value; }
        public bool ShouldSerializeDeviceName() => __pbn__DeviceName != null;
        public void ResetDeviceName() => __pbn__DeviceName = null;

        private string __pbn__BrokerName;
        [global::ProtoBuf.ProtoMember(5, Name = "brokerName")]
        [global::System.ComponentModel.DefaultValue("")]
        public string BrokerName { get => __pbn__BrokerName ?? ""; set => __pbn__BrokerName = value; }
        public bool ShouldSerializeBrokerName() => __pbn__BrokerName != null;
        public void ResetBrokerName() => __pbn__BrokerName = null;

        private string __pbn__Clid;
        [global::ProtoBuf.ProtoMember(6, Name = "clid")]
        [global::System.ComponentModel.DefaultValue("")]
        public string Clid { get => __pbn__Clid ?? ""; set => __pbn__Clid = value; }
        public bool ShouldSerializeClid() => __pbn__Clid != null;
        public void ResetClid() => __pbn__Clid = null;

        /// <summary>
        /// Calls run in the order written: the token through SecureProperty first, then the four
        /// optional strings in alphabetical order with their set flags.
        /// </summary>
        void ILoggableProtoObject.Log(IProtoLogBuilder builder) => _ = builder
            .SecureProperty(AccessToken, nameof(AccessToken))
            .Property(AppName, ShouldSerializeAppName(), nameof(AppName))
            .Property(BrokerName, ShouldSerializeBrokerName(), nameof(BrokerName))
            .Property(Clid, ShouldSerializeClid(), nameof(Clid))
            .Property(DeviceName, ShouldSerializeDeviceName(), nameof(DeviceName));

        uint IHasPayloadType.PayloadType => Convert.ToUInt32(PayloadType);
    }

    [ProtoContract()]
    [DebuggerDisplay("PayloadType:{PayloadType};Profile:{Profile}")]
    public class ProtoCHAuthCtidFacebookRes : IExtensible, ILoggableProtoObject, IHasPayloadType
    {
        private IExtension __pbn__extensionData;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// Falls back to CH_AUTH_CTID_FACEBOOK_RES while unset, matching the value in the
        /// DefaultValue attribute, and is written only once assigned.
        /// </summary>
        private ProtoCHPayloadType? __pbn__PayloadType;
        [global::ProtoBuf.ProtoMember(1, Name = "payloadType")]
        [global::System.ComponentModel.DefaultValue(ProtoCHPayloadType.CH_AUTH_CTID_FACEBOOK_RES)]
        public ProtoCHPayloadType PayloadType { get => __pbn__PayloadType ?? ProtoCHPayloadType.CH_AUTH_CTID_FACEBOOK_RES; set => __pbn__PayloadType = value; }
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = default;

        /// <summary>
        /// Profile is a nested message with no null fallback; it stays null until assigned or read
        /// from field 2.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, Name = "profile", IsRequired = true)]
        public ProtoCHCtidProfile Profile { get; set; }

        /// <summary>
        /// Profile is passed through the Property overload that takes no set flag, unlike the
        /// string properties of the request.
        /// </summary>
        void ILoggableProtoObject.Log(IProtoLogBuilder builder) => _ = builder
            .Property(Profile, nameof(Profile));

        /// <summary>
        /// The uint is the underlying number of whichever constant PayloadType returns, including
        /// the fallback when field 1 was absent.
        /// </summary>
        uint IHasPayloadType.PayloadType => Convert.ToUInt32(PayloadType);
    }
}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
