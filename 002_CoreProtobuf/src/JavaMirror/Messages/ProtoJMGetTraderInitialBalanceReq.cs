/*
 * A request that names an account by login and plant id, both required fields after the payload
 * tag. Log and the debugger view show the same two values.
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
    /// Request for the balance a copy account started with.
    /// </summary>
    [ProtoContract()]
    [DebuggerDisplay("PlantId:{PlantId};TraderLogin:{TraderLogin}")]
    public class ProtoJMGetTraderInitialBalanceReq : IExtensible, IHasPayloadType, ILoggableProtoObject
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, Name = @"payloadType")]
        [DefaultValue(ProtoCHPayloadType.JM_GET_TRADER_INITIAL_BALANCE_REQ)]
        public ProtoCHPayloadType PayloadType
        {
            get => __pbn__PayloadType ?? ProtoCHPayloadType.JM_GET_TRADER_INITIAL_BALANCE_REQ;
            set => __pbn__PayloadType = value;
        }
        /// <summary>
        /// True only after an explicit set. A fresh request sends no field 1, and reading it back
        /// falls back to JM_GET_TRADER_INITIAL_BALANCE_REQ.
        /// </summary>
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;
        private ProtoCHPayloadType? __pbn__PayloadType;

        /// <summary>
        /// Required, so it is written even when it is 0.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"traderLogin")]
        public long TraderLogin { get; set; }

        /// <summary>
        /// Null unless set; unlike PayloadType, it has no fallback.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name = @"plantId")]
        public string PlantId { get; set; }

        uint IHasPayloadType.PayloadType => (uint)PayloadType;

        public void Log(IProtoLogBuilder builder)
        {
            // The calls chain, so the record lists TraderLogin first and PlantId second.
            builder.Property(TraderLogin, nameof(TraderLogin))
                .Property(PlantId, nameof(PlantId));
        }
    }
}
