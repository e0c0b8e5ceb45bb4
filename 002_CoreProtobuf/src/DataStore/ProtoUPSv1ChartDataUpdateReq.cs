/*
 * Carries a required uuid and a list of delta strings, tagged with an optional payload type that
 * falls back to the chart-data-update-request value. Field 3 repeats once for each list entry, and
 * logging writes the list and the uuid but not the payload type.
 */
namespace Core.Protobuf.DataStore
{
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;

    using global::ProtoBuf;

    using Core.Protobuf.Common;

    [ProtoContract]
    [DebuggerDisplay("Delta:{Delta};PayloadType:{PayloadType};Uuid:{Uuid}")]
    public class ProtoUPSv1ChartDataUpdateReq : IExtensible, ILoggableProtoObject, IHasPayloadType
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        private ProtoDSPayloadType? __pbn__PayloadType;
        [ProtoMember(1, Name = @"payloadType")]
        [DefaultValue(ProtoDSPayloadType.PROTO_UPS_V1_CHART_DATA_UPDATE_REQ)]
        public ProtoDSPayloadType PayloadType
        {
            get => __pbn__PayloadType ?? ProtoDSPayloadType.PROTO_UPS_V1_CHART_DATA_UPDATE_REQ;
            set => __pbn__PayloadType = value;
        }
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;

        [ProtoMember(2, Name = "uuid", IsRequired = true)]
        public string Uuid { get; set; }

        /// <summary>
        /// The list is created with the instance and has no setter, so callers add to it and
        /// deserialization appends into it. An empty list writes nothing for field 3.
        /// </summary>
        [ProtoMember(3, Name = "delta")]
        public List<string> Delta { get; } = new List<string>();

        void ILoggableProtoObject.Log(IProtoLogBuilder builder)
        {
            builder.ListProperty(Delta, nameof(Delta)).Property(Uuid, nameof(Uuid));
        }
        uint IHasPayloadType.PayloadType => (uint)PayloadType;
    }
}
