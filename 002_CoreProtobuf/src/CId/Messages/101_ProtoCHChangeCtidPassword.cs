/*
 * Declares protobuf-net contracts for a request that carries a current and a new password and for
 * its response, which carries only a payload type. The request holds both passwords as required
 * fields 2 and 3 and an optional broker logo at field 4. Each message reports its payload type as
 * an enum and, through IHasPayloadType, as a uint. Each keeps unrecognised wire fields in
 * extension data, so they survive a read-and-write round trip.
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
    [DebuggerDisplay("BrokerLogo:{BrokerLogo};CurrentPassword:{CurrentPassword};NewPassword:{NewPassword};PayloadType:{PayloadType}")]
    public class ProtoCHChangeCtidPasswordReq : IExtensible, ILoggableProtoObject, IHasPayloadType
    {
        /// <summary>
        /// Holds fields read from the wire that match no ProtoMember here;
        /// Extensible.GetExtensionObject creates it lazily, and only when createIfMissing is true.
        /// </summary>
        private IExtension __pbn__extensionData;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// Null means field 1 was never set: the getter then falls back to
        /// CH_CHANGE_CTID_PASSWORD_REQ and ShouldSerializePayloadType returns false, so the field
        /// is left off the wire.
        /// </summary>
        private ProtoCHPayloadType? __pbn__PayloadType;
        [global::ProtoBuf.ProtoMember(1, Name = "payloadType")]
        [global::System.ComponentModel.DefaultValue(ProtoCHPayloadType.CH_CHANGE_CTID_PASSWORD_REQ)]
        public ProtoCHPayloadType PayloadType { get => __pbn__PayloadType ?? ProtoCHPayloadType.CH_CHANGE_CTID_PASSWORD_REQ; set => __pbn__PayloadType = value; }
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = default;

        [global::ProtoBuf.ProtoMember(2, Name = "currentPassword", IsRequired = true)]
        public string CurrentPassword { get; set; }

        [global::ProtoBuf.ProtoMember(3, Name = "newPassword", IsRequired = true)]
        public string NewPassword { get; set; }

        /// <summary>
        /// Null marks brokerLogo as absent. Assigning "" counts as set, so
        /// ShouldSerializeBrokerLogo turns true and field 4 is written empty. ResetBrokerLogo
        /// restores null, and the getter still yields "".
        /// </summary>
        private string __pbn__BrokerLogo;
        [global::ProtoBuf.ProtoMember(4, Name = "brokerLogo")]
        [global::System.ComponentModel.DefaultValue("")]
        public string BrokerLogo { get => __pbn__BrokerLogo ?? ""; set => __pbn__BrokerLogo = value; }
        public bool ShouldSerializeBrokerLogo() => __pbn__BrokerLogo != null;
        public void ResetBrokerLogo() => __pbn__BrokerLogo = null;

        /// <summary>
        /// Only BrokerLogo goes to the log builder, together with its set flag; neither password
        /// property is passed.
        /// </summary>
        void ILoggableProtoObject.Log(IProtoLogBuilder builder) => _ = builder
            .Property(BrokerLogo, ShouldSerializeBrokerLogo(), nameof(BrokerLogo));

        /// <summary>
        /// Convert.ToUInt32 receives the boxed enum and throws OverflowException if its underlying
        /// value is negative.
        /// </summary>
        uint IHasPayloadType.PayloadType => Convert.ToUInt32(PayloadType);
    }

    /// <summary>
    /// Carries only its payload type; any other field a peer sends is kept in __pbn__extensionData.
    /// </summary>
    [ProtoContract()]
    public class ProtoCHChangeCtidPasswordRes : IExtensible, IHasPayloadType
    {
        private IExtension __pbn__extensionData;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        private ProtoCHPayloadType? __pbn__PayloadType;
        [global::ProtoBuf.ProtoMember(1, Name = "payloadType")]
        [global::System.ComponentModel.DefaultValue(ProtoCHPayloadType.CH_CHANGE_CTID_PASSWORD_RES)]
        public ProtoCHPayloadType PayloadType { get => __pbn__PayloadType ?? ProtoCHPayloadType.CH_CHANGE_CTID_PASSWORD_RES; set => __pbn__PayloadType = value; }
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = default;
        uint IHasPayloadType.PayloadType => Convert.ToUInt32(PayloadType);
    }
}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
