/*
 * Describes a protobuf-net message naming one trading account and an optional ShareWith string,
 * and logs both through ILoggableProtoObject. The payload tag defaults to this message's type and
 * is sent only once set.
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
    /// Stops sharing a trading account of the user; without ShareWith every share of the account is
    /// revoked.
    /// </summary>
    [ProtoContract()]
    [DebuggerDisplay("CtidTraderAccountId:{CtidTraderAccountId};ShareWith:{ShareWith}")]
    public class ProtoCHRevokeSharedAccountAccessReq : IExtensible, IHasPayloadType, ILoggableProtoObject
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, Name = @"payloadType")]
        [DefaultValue(ProtoCHPayloadType.CH_REVOKE_SHARED_ACCOUNT_ACCESS_REQ)]
        public ProtoCHPayloadType PayloadType
        {
            get => __pbn__PayloadType ?? ProtoCHPayloadType.CH_REVOKE_SHARED_ACCOUNT_ACCESS_REQ;
            set => __pbn__PayloadType = value;
        }
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;
        private ProtoCHPayloadType? __pbn__PayloadType;

        /// <summary>
        /// Required, so protobuf-net always writes it; a value of 0 is sent as is, since a long has
        /// no unset state here.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"ctidTraderAccountId")]
        public long CtidTraderAccountId { get; set; }

        [ProtoMember(3, Name = @"shareWith")]
        [DefaultValue("")]
        public string ShareWith
        {
            // An absent or null ShareWith reads as an empty string, so reading it can't tell
            // absence from an explicit empty value.
            get => __pbn__ShareWith ?? "";
            set => __pbn__ShareWith = value;
        }
        /// <summary>
        /// Only a non-null value goes on the wire; setting null or calling ResetShareWith drops
        /// field 3 again.
        /// </summary>
        public bool ShouldSerializeShareWith() => __pbn__ShareWith != null;
        public void ResetShareWith() => __pbn__ShareWith = null;
        private string __pbn__ShareWith;

        uint IHasPayloadType.PayloadType => (uint)PayloadType;

        public void Log(IProtoLogBuilder builder)
        {
            // The presence flag is passed along with the value, since the getter alone returns an
            // empty string in both cases.
            builder.Property(CtidTraderAccountId, nameof(CtidTraderAccountId))
                .Property(ShareWith, ShouldSerializeShareWith(), nameof(ShareWith));
        }
    }
}
