/*
 * Defines a protobuf-net response message that carries a repeated list of trader statistics beside
 * the payload-type tag. The list is get-only and never null; protobuf-net fills it in place. Log
 * is public and passes the list with the OnlyIfTestToolsEnabled option.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Core.Protobuf.Common;
using ProtoBuf;

#nullable enable

namespace Core.Protobuf.JavaMirror.Messages
{
    [ProtoContract]
    public class ProtoJMProviderStatisticsRes : IExtensible, IHasPayloadType, ILoggableProtoObject
    {
        private IExtension? __pbn__extensionData;
        private ProtoCHPayloadType? __pbn__PayloadType;

        [DefaultValue(ProtoCHPayloadType.JM_PROVIDER_STATISTICS_RES)]
        [ProtoMember(1, Name = "payloadType")]
        public ProtoCHPayloadType PayloadType
        {
            get => __pbn__PayloadType ?? ProtoCHPayloadType.JM_PROVIDER_STATISTICS_RES;
            set => __pbn__PayloadType = value;
        }

        [ProtoMember(2, Name = "statistic")]
        public List<ProtoJMTraderStatistics> Statistic { get; } = new List<ProtoJMTraderStatistics>();

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }

        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;

        public void ResetPayloadType() => __pbn__PayloadType = null;

        uint IHasPayloadType.PayloadType => (uint)PayloadType;

        public void Log(IProtoLogBuilder protoLogger)
        {
            // Only the list is passed to the builder, with the option named
            // OnlyIfTestToolsEnabled.
            protoLogger
                .ListProperty(Statistic, "Statistic", ListPropertyOptions.OnlyIfTestToolsEnabled);
        }
    }
}
