/*
 * A response carrying a repeated list of ProtoJMFinancialHistoryEntry under field 2, alongside the
 * payload tag.
 */
using Core.Protobuf.Common;
using ProtoBuf;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;

namespace Core.Protobuf.JavaMirror.Messages
{
    /// <summary>
    /// Response to ProtoJMGetTraderFinancialHistoryReq, oldest entry first.
    /// </summary>
    [ProtoContract()]
    public class ProtoJMGetTraderFinancialHistoryRes : IExtensible, IHasPayloadType
    {
        /// <summary>
        /// Keeps any fields this type does not declare.
        /// </summary>
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, Name = @"payloadType")]
        [DefaultValue(ProtoCHPayloadType.JM_GET_TRADER_FINANCIAL_HISTORY_RES)]
        public ProtoCHPayloadType PayloadType
        {
            // An unset tag reads as JM_GET_TRADER_FINANCIAL_HISTORY_RES.
            get => __pbn__PayloadType ?? ProtoCHPayloadType.JM_GET_TRADER_FINANCIAL_HISTORY_RES;
            set => __pbn__PayloadType = value;
        }
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;
        private ProtoCHPayloadType? __pbn__PayloadType;

        /// <summary>
        /// Getter-only and created up front, so it is never null. The deserializer adds entries to
        /// this list, and an empty list writes nothing. Merging a second payload into the same
        /// instance appends to the list rather than replacing it.
        /// </summary>
        [ProtoMember(2, Name = @"financialHistory")]
        public List<ProtoJMFinancialHistoryEntry> FinancialHistory { get; } = new List<ProtoJMFinancialHistoryEntry>();

        uint IHasPayloadType.PayloadType => (uint)PayloadType;
    }
}
