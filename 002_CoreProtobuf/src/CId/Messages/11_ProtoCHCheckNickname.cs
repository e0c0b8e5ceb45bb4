/*
 * Declares protobuf-net contracts for a request that carries one required nickname string and for
 * a response that carries nothing but its payload type. Each payload type reads from a nullable
 * backing field that falls back to the message's own constant. IHasPayloadType sees the same value
 * as a uint. Unknown fields read from the wire are kept in extension data.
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
    [DebuggerDisplay("Nickname:{Nickname};PayloadType:{PayloadType}")]
    public class ProtoCHCheckNicknameReq : IExtensible, ILoggableProtoObject, IHasPayloadType
    {
        /// <summary>
        /// Lazily created store for wire fields outside this contract, so they are written back out
        /// when the message is serialised again.
        /// </summary>
        private IExtension __pbn__extensionData;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        private ProtoCHPayloadType? __pbn__PayloadType;
        [global::ProtoBuf.ProtoMember(1, Name = "payloadType")]
        [global::System.ComponentModel.DefaultValue(ProtoCHPayloadType.CH_CHECK_NICKNAME_REQ)]
        public ProtoCHPayloadType PayloadType { get => __pbn__PayloadType ?? ProtoCHPayloadType.CH_CHECK_NICKNAME_REQ; set => __pbn__PayloadType = value; }
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = default;

        /// <summary>
        /// Field number 2 is fixed on the wire; renumbering it breaks decoding by a peer built from
        /// the current contract.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, Name = "nickname", IsRequired = true)]
        public string Nickname { get; set; }

        /// <summary>
        /// Only Nickname is logged, and through SecureProperty; PayloadType is left out of the log.
        /// </summary>
        void ILoggableProtoObject.Log(IProtoLogBuilder builder) => _ = builder
            .SecureProperty(Nickname, nameof(Nickname));

        uint IHasPayloadType.PayloadType => Convert.ToUInt32(PayloadType);
    }

    [ProtoContract()]
    public class ProtoCHCheckNicknameRes : IExtensible, IHasPayloadType
    {
        private IExtension __pbn__extensionData;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        private ProtoCHPayloadType? __pbn__PayloadType;
        [global::ProtoBuf.ProtoMember(1, Name = "payloadType")]
        [global::System.ComponentModel.DefaultValue(ProtoCHPayloadType.CH_CHECK_NICKNAME_RES)]
        public ProtoCHPayloadType PayloadType { get => __pbn__PayloadType ?? ProtoCHPayloadType.CH_CHECK_NICKNAME_RES; set => __pbn__PayloadType = value; }
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = default;
        /// <summary>
        /// Convert.ToUInt32 boxes the enum and converts its underlying value, so a response never
        /// assigned a type yields the number behind CH_CHECK_NICKNAME_RES.
        /// </summary>
        uint IHasPayloadType.PayloadType => Convert.ToUInt32(PayloadType);
    }
}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
