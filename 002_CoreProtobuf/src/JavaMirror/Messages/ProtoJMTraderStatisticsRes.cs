/*
 * Returns the statistics asked for by ProtoJMTraderStatisticsReq as a repeated list of
 * ProtoJMTraderStatistics entries. Its payload type falls back to JM_TRADER_STATISTICS_RES, and
 * Log hands the whole list to the builder.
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
    /// Response to ProtoJMTraderStatisticsReq.
    /// </summary>
    [ProtoContract()]
    public class ProtoJMTraderStatisticsRes : IExtensible, IHasPayloadType, ILoggableProtoObject
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, Name = @"payloadType")]
        [DefaultValue(ProtoCHPayloadType.JM_TRADER_STATISTICS_RES)]
        public ProtoCHPayloadType PayloadType
        {
            // An unset PayloadType reads as JM_TRADER_STATISTICS_RES, so the field need not be
            // written for the type to be known.
            get => __pbn__PayloadType ?? ProtoCHPayloadType.JM_TRADER_STATISTICS_RES;
            set => __pbn__PayloadType = value;
        }
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;
        private ProtoCHPayloadType? __pbn__PayloadType;

        /// <summary>
        /// Get-only and created up front, so it is never null; protobuf-net fills it by adding
        /// items on read. An empty list writes nothing and reads back as an empty list, not null.
        /// </summary>
        [ProtoMember(2, Name = @"statistic")]
        public List<ProtoJMTraderStatistics> Statistic { get; } = new List<ProtoJMTraderStatistics>();

        uint IHasPayloadType.PayloadType => (uint)PayloadType;

        public void Log(IProtoLogBuilder builder)
        {
            // Logs the list as one property; each item is itself a loggable
            // ProtoJMTraderStatistics.
            builder.ListProperty(Statistic, nameof(Statistic));
        }
    }
}
