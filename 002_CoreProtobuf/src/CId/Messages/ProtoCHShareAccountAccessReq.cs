/*
 * Describes a protobuf-net message with a payload type tag plus two required fields, the account
 * id and a ShareWith string, and writes those two to a log builder.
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
    /// Shares a trading account of the user with another cTID (by email or nickname).
    /// </summary>
    [ProtoContract()]
    [DebuggerDisplay("CtidTraderAccountId:{CtidTraderAccountId};ShareWith:{ShareWith}")]
    public class ProtoCHShareAccountAccessReq : IExtensible, IHasPayloadType, ILoggableProtoObject
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, Name = @"payloadType")]
        [DefaultValue(ProtoCHPayloadType.CH_SHARE_ACCOUNT_ACCESS_REQ)]
        public ProtoCHPayloadType PayloadType
        {
            get => __pbn__PayloadType ?? ProtoCHPayloadType.CH_SHARE_ACCOUNT_ACCESS_REQ;
            set => __pbn__PayloadType = value;
        }
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;
        private ProtoCHPayloadType? __pbn__PayloadType;

        /// <summary>
        /// IsRequired makes protobuf-net write this even when it is 0, unlike the optional tag in
        /// field 1.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"ctidTraderAccountId")]
        public long CtidTraderAccountId { get; set; }

        /// <summary>
        /// Unlike the revoke message, there is no presence tracking or empty-string fallback here;
        /// a plain auto-property holds whatever was decoded or set, including null.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name = @"shareWith")]
        public string ShareWith { get; set; }

        uint IHasPayloadType.PayloadType => (uint)PayloadType;

        public void Log(IProtoLogBuilder builder)
        {
            // Logs ShareWith without a presence flag, since no unset state is tracked for this
            // member.
            builder.Property(CtidTraderAccountId, nameof(CtidTraderAccountId))
                .Property(ShareWith, nameof(ShareWith));
        }
    }
}
