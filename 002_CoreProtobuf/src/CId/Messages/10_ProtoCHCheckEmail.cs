/*
 * Declares protobuf-net contracts for a request holding a single required email string and for its
 * response, which holds only a payload type. Each defaults its payload type to its own enum
 * constant when field 1 was never set. Each exposes that value as a uint for IHasPayloadType and
 * keeps unrecognised wire fields in extension data.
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
    [DebuggerDisplay("Email:{Email};PayloadType:{PayloadType}")]
    public class ProtoCHCheckEmailReq : IExtensible, ILoggableProtoObject, IHasPayloadType
    {
        private IExtension __pbn__extensionData;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// Null means unset: reads return CH_CHECK_EMAIL_REQ, ShouldSerializePayloadType returns
        /// false and field 1 is not written. ResetPayloadType assigns default, which for this
        /// nullable is null.
        /// </summary>
        private ProtoCHPayloadType? __pbn__PayloadType;
        [global::ProtoBuf.ProtoMember(1, Name = "payloadType")]
        [global::System.ComponentModel.DefaultValue(ProtoCHPayloadType.CH_CHECK_EMAIL_REQ)]
        public ProtoCHPayloadType PayloadType { get => __pbn__PayloadType ?? ProtoCHPayloadType.CH_CHECK_EMAIL_REQ; set => __pbn__PayloadType = value; }
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = default;

        /// <summary>
        /// Required field 2 has no backing null check or ShouldSerialize method, so an unassigned
        /// Email reads as null rather than "".
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, Name = "email", IsRequired = true)]
        public string Email { get; set; }

        /// <summary>
        /// The log entry holds only Email, routed through SecureProperty instead of Property.
        /// </summary>
        void ILoggableProtoObject.Log(IProtoLogBuilder builder) => _ = builder
            .SecureProperty(Email, nameof(Email));

        uint IHasPayloadType.PayloadType => Convert.ToUInt32(PayloadType);
    }

    [ProtoContract()]
    public class ProtoCHCheckEmailRes : IExtensible, IHasPayloadType
    {
        private IExtension __pbn__extensionData;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// Uses the same fallback as the request but to CH_CHECK_EMAIL_RES, so a response read
        /// without field 1 still reports its own type.
        /// </summary>
        private ProtoCHPayloadType? __pbn__PayloadType;
        [global::ProtoBuf.ProtoMember(1, Name = "payloadType")]
        [global::System.ComponentModel.DefaultValue(ProtoCHPayloadType.CH_CHECK_EMAIL_RES)]
        public ProtoCHPayloadType PayloadType { get => __pbn__PayloadType ?? ProtoCHPayloadType.CH_CHECK_EMAIL_RES; set => __pbn__PayloadType = value; }
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = default;
        uint IHasPayloadType.PayloadType => Convert.ToUInt32(PayloadType);
    }
}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
