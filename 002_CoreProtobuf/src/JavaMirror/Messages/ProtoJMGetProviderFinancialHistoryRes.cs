/*
 * Response that wraps a repeated list of ProtoJMFinancialHistoryEntry items, tagged with its
 * payload type. Log passes the list to the builder.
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
    /// Response to ProtoJMGetProviderFinancialHistoryReq, oldest day first, with commissions taken
    /// out of the equity.
    /// </summary>
    [ProtoContract()]
    public class ProtoJMGetProviderFinancialHistoryRes : IExtensible, IHasPayloadType, ILoggableProtoObject
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// Reads as JM_GET_PROVIDER_FINANCIAL_HISTORY_RES until a value is assigned.
        /// ResetPayloadType returns it to that unwritten state.
        /// </summary>
        [ProtoMember(1, Name = @"payloadType")]
        [DefaultValue(ProtoCHPayloadType.JM_GET_PROVIDER_FINANCIAL_HISTORY_RES)]
        public ProtoCHPayloadType PayloadType
        {
            get => __pbn__PayloadType ?? ProtoCHPayloadType.JM_GET_PROVIDER_FINANCIAL_HISTORY_RES;
            set => __pbn__PayloadType = value;
        }
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;
        private ProtoCHPayloadType? __pbn__PayloadType;

        /// <summary>
        /// The list exists from construction and is never null. A decode appends entries, so
        /// decoding into an instance that already holds entries adds the new ones after them. An
        /// empty list writes no field 2.
        /// </summary>
        [ProtoMember(2, Name = @"financialHistoryCommissionAdjusted")]
        public List<ProtoJMFinancialHistoryEntry> FinancialHistoryCommissionAdjusted { get; } = new List<ProtoJMFinancialHistoryEntry>();

        uint IHasPayloadType.PayloadType => (uint)PayloadType;

        public void Log(IProtoLogBuilder builder)
        {
            builder.ListProperty(FinancialHistoryCommissionAdjusted, nameof(FinancialHistoryCommissionAdjusted));
        }
    }
}
