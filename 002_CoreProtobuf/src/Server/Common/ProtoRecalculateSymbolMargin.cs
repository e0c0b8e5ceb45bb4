/*
 * Request and response pair for recalculating the margin of one symbol, identified by group,
 * symbol and leverage ids. The three ids are required longs at tags 2, 3 and 5, so each is written
 * even when 0. Tag 4 is not mapped and would end up in the extension data if received. The request
 * logs the three ids in that order, and the response holds only its payload code.
 */
using Core.Protobuf.Common;
using ProtoBuf;
using System.ComponentModel;

namespace Core.Protobuf.Server.Common
{
    [ProtoContract]
    public class ProtoRecalculateSymbolMarginReq : IExtensible, IHasPayloadType, ILoggableProtoObject
    {
        private IExtension __pbn__extensionData;

        private ProtoCSPayloadType? __pbn__PayloadType;

        [ProtoMember(1, Name = @"payloadType")]
        [DefaultValue(ProtoCSPayloadType.PROTO_RECALCULATE_SYMBOL_MARGIN_REQ)]
        public ProtoCSPayloadType PayloadType
        {
            get
            {
                return __pbn__PayloadType ?? ProtoCSPayloadType.PROTO_RECALCULATE_SYMBOL_MARGIN_REQ;
            }

            set { __pbn__PayloadType = value; }
        }

        public bool ShouldSerializePayloadType()
        {
            return __pbn__PayloadType != null;
        }

        public void ResetPayloadType()
        {
            __pbn__PayloadType = null;
        }

        /// <summary>
        /// None of the three ids has a presence flag. A value never assigned and an explicit 0
        /// serialize and log the same way.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"groupId")]
        public long GroupId { get; set; }

        [ProtoMember(3, IsRequired = true, Name = @"symbolId")]
        public long SymbolId { get; set; }

        [ProtoMember(5, IsRequired = true, Name = @"leverageId")]
        public long LeverageId { get; set; }

        uint IHasPayloadType.PayloadType => checked((uint) PayloadType);
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// Uses the two-argument Property overload for each id and passes no presence flag, since
        /// these fields keep no presence state.
        /// </summary>
        public void Log(IProtoLogBuilder protoLogger) => protoLogger
            .Property(GroupId, nameof(GroupId))
            .Property(SymbolId, nameof(SymbolId))
            .Property(LeverageId, nameof(LeverageId));
    }

    [ProtoContract]
    public class ProtoRecalculateSymbolMarginRes : IExtensible, IHasPayloadType
    {
        private IExtension __pbn__extensionData;

        private ProtoCSPayloadType? __pbn__PayloadType;

        [ProtoMember(1, Name = @"payloadType")]
        [DefaultValue(ProtoCSPayloadType.PROTO_RECALCULATE_SYMBOL_MARGIN_RES)]
        public ProtoCSPayloadType PayloadType
        {
            get
            {
                // Falls back to the response code when no explicit value was set, so a new
                // instance already reports its own message type.
                return __pbn__PayloadType ?? ProtoCSPayloadType.PROTO_RECALCULATE_SYMBOL_MARGIN_RES;
            }

            set { __pbn__PayloadType = value; }
        }

        public bool ShouldSerializePayloadType()
        {
            return __pbn__PayloadType != null;
        }

        public void ResetPayloadType()
        {
            __pbn__PayloadType = null;
        }
        
        uint IHasPayloadType.PayloadType => checked((uint) PayloadType);
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
    }
}
