/*
 * Defines a protobuf-net response message holding a repeated list of trader statistics and the
 * payload-type tag. The list is get-only and never null, and the tag is written only after an
 * explicit set. Log is an explicit interface member and writes the list with
 * ListPropertyOptions.None, unlike ProtoJMProviderStatisticsRes.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using Core.Protobuf.Common;
using ProtoBuf;

#nullable enable

namespace Core.Protobuf.JavaMirror.Messages
{
    [DebuggerDisplay(
        "PayloadType:{" + nameof(PayloadType) +
        "};Statistic:{" + nameof(Statistic) + "}")]
    [ProtoContract]
    public class ProtoJMStrategyProviderStatisticsRes : IExtensible, ILoggableProtoObject, IHasPayloadType
    {
        private IExtension? __pbn__extensionData;
        private ProtoCHPayloadType? __pbn__PayloadType;

        [DefaultValue(ProtoCHPayloadType.JM_STRATEGY_PROVIDER_STATISTICS_RES)]
        [ProtoMember(1, Name = "payloadType")]
        public ProtoCHPayloadType PayloadType
        {
            get => __pbn__PayloadType ?? ProtoCHPayloadType.JM_STRATEGY_PROVIDER_STATISTICS_RES;
            set => __pbn__PayloadType = value;
        }

        [ProtoMember(2, Name = "statistic")]
        public List<ProtoJMTraderStatistics> Statistic { get; } = new List<ProtoJMTraderStatistics>();

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }

        public bool ShouldSerializePayloadType() => __pbn__PayloadType.HasValue;

        public void ResetPayloadType() => __pbn__PayloadType = null;

        void ILoggableProtoObject.Log(IProtoLogBuilder builder)
        {
            // Passes ListPropertyOptions.None, where the similar provider statistics response
            // passes OnlyIfTestToolsEnabled.
            builder
                .ListProperty(Statistic, "Statistic", ListPropertyOptions.None);
        }

        uint IHasPayloadType.PayloadType => (uint)PayloadType;
    }
}
