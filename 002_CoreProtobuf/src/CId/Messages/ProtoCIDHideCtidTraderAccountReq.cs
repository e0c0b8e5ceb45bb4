/*
 * Request that sets a trader account's hidden flag to the given value, so the same message both
 * hides and unhides. Both fields are required, the payload type defaults to
 * CID_HIDE_CTID_TRADER_ACCOUNT_REQ, and Log reports both fields.
 */
using Core.Protobuf.Common;
using Core.Protobuf.Server.Interfaces;
using ProtoBuf;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;

namespace Core.Protobuf.CId.Messages
{
    [ProtoContract()]
    [DebuggerDisplay("CtidTraderAccountId:{CtidTraderAccountId};IsHidden:{IsHidden}")]
    public class ProtoCIDHideCtidTraderAccountReq : IExtensible, IHasPayloadType, ILoggableProtoObject
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, Name = @"payloadType")]
        [DefaultValue(ProtoCHPayloadType.CID_HIDE_CTID_TRADER_ACCOUNT_REQ)]
        public ProtoCHPayloadType PayloadType
        {
            // Falls back to CID_HIDE_CTID_TRADER_ACCOUNT_REQ while the backing field is null.
            get => __pbn__PayloadType ?? ProtoCHPayloadType.CID_HIDE_CTID_TRADER_ACCOUNT_REQ;
            set => __pbn__PayloadType = value;
        }
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;
        private ProtoCHPayloadType? __pbn__PayloadType;

        /// <summary>
        /// Required field. This class checks neither that it is positive nor that it exists.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"ctidTraderAccountId")]
        public long CtidTraderAccountId { get; set; }

        /// <summary>
        /// True hides the account, and false sends the reverse request through the same message.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name = @"isHidden")]
        public bool IsHidden { get; set; }

        uint IHasPayloadType.PayloadType => (uint)PayloadType;

        /// <summary>
        /// Chains two Property calls on the builder, which returns itself, logging the account id
        /// and the flag in that order.
        /// </summary>
        public void Log(IProtoLogBuilder builder)
        {
            builder.Property(CtidTraderAccountId, nameof(CtidTraderAccountId))
                .Property(IsHidden, nameof(IsHidden));
        }
    }
}
