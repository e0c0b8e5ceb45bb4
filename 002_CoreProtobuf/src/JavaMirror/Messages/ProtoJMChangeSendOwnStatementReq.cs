/*
 * Holds two required values beside the payload type. Both are plain auto-properties with no
 * presence flag, so protobuf-net always writes them and Log passes them without one.
 */
using Core.Protobuf.Common;
using Core.Protobuf.Server.Interfaces;
using ProtoBuf;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;

namespace Core.Protobuf.JavaMirror.Messages
{
    /// <summary>
    /// Turns the e-mailed statements of a copying account on or off.
    /// </summary>
    [ProtoContract()]
    [DebuggerDisplay("SendOwnStatement:{SendOwnStatement};StrategyFollowerId:{StrategyFollowerId}")]
    public class ProtoJMChangeSendOwnStatementReq : IExtensible, IHasPayloadType, ILoggableProtoObject
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, Name = @"payloadType")]
        [DefaultValue(ProtoCHPayloadType.JM_CHANGE_SEND_OWN_STATEMENT_REQ)]
        public ProtoCHPayloadType PayloadType
        {
            get => __pbn__PayloadType ?? ProtoCHPayloadType.JM_CHANGE_SEND_OWN_STATEMENT_REQ;
            set => __pbn__PayloadType = value;
        }
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;
        private ProtoCHPayloadType? __pbn__PayloadType;

        /// <summary>
        /// Required, so it is written even when it is 0; a new instance therefore sends follower id
        /// 0 unless it is set.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"strategyFollowerId")]
        public long StrategyFollowerId { get; set; }

        /// <summary>
        /// Also required, so false is written explicitly rather than omitted, and a reader receives
        /// the flag either way.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name = @"sendOwnStatement")]
        public bool SendOwnStatement { get; set; }

        uint IHasPayloadType.PayloadType => (uint)PayloadType;

        public void Log(IProtoLogBuilder builder)
        {
            // Logs the two data fields only; the payload type is left out of the log.
            builder.Property(StrategyFollowerId, nameof(StrategyFollowerId))
                .Property(SendOwnStatement, nameof(SendOwnStatement));
        }
    }
}
