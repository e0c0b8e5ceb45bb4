/*
 * Answers a chart metadata update with a required last-update timestamp and an optional payload
 * type that reads as the chart-meta-update-response value when unset. Field for field it matches
 * the chart-data-update response; only the fallback payload type differs.
 */
namespace Core.Protobuf.DataStore
{
    using System.ComponentModel;
    using System.Diagnostics;

    using global::ProtoBuf;

    using Core.Protobuf.Common;

    [ProtoContract()]
    [DebuggerDisplay("PayloadType:{PayloadType};UtcLastUpdateTimestamp:{UtcLastUpdateTimestamp}")]
    public class ProtoUPSv1ChartMetaUpdateRes : IExtensible, ILoggableProtoObject, IHasPayloadType
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// ResetPayloadType puts this back to null. After that the getter again returns the
        /// response value and the field is left out on write.
        /// </summary>
        private ProtoDSPayloadType? __pbn__PayloadType;
        [ProtoMember(1, Name = @"payloadType")]
        [DefaultValue(ProtoDSPayloadType.PROTO_UPS_V1_CHART_META_UPDATE_RES)]
        public ProtoDSPayloadType PayloadType
        {
            get => __pbn__PayloadType ?? ProtoDSPayloadType.PROTO_UPS_V1_CHART_META_UPDATE_RES;
            set => __pbn__PayloadType = value;
        }
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;

        [ProtoMember(2, Name = "utcLastUpdateTimestamp", IsRequired = true)]
        public long UtcLastUpdateTimestamp { get; set; }

        void ILoggableProtoObject.Log(IProtoLogBuilder builder)
        {
            builder
               .TimestampProperty(UtcLastUpdateTimestamp, nameof(UtcLastUpdateTimestamp))
                ;
        }
        uint IHasPayloadType.PayloadType => (uint)PayloadType;
    }
}
