/*
 * Sends chart metadata: a uuid, a workspace, a symbol name and a period, all strings marked
 * required, plus an optional payload type that reads as the chart-meta-update-request value when
 * unset. Logging writes the four strings but not the payload type, and IHasPayloadType exposes the
 * payload type as a uint.
 */
namespace Core.Protobuf.DataStore
{
    using System.ComponentModel;
    using System.Diagnostics;

    using global::ProtoBuf;

    using Core.Protobuf.Common;

    [ProtoContract]
    [DebuggerDisplay("PayloadType:{PayloadType};Period:{Period};SymbolName:{SymbolName};Uuid:{Uuid};Workspace:{Workspace}")]
    public class ProtoUPSv1ChartMetaUpdateReq : IExtensible, ILoggableProtoObject, IHasPayloadType
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// The field is nullable so that an unset payload type can be told apart from one that was
        /// set explicitly. Only a set value makes ShouldSerializePayloadType true and gets written.
        /// </summary>
        private ProtoDSPayloadType? __pbn__PayloadType;
        [ProtoMember(1, Name = @"payloadType")]
        [DefaultValue(ProtoDSPayloadType.PROTO_UPS_V1_CHART_META_UPDATE_REQ)]
        public ProtoDSPayloadType PayloadType
        {
            get => __pbn__PayloadType ?? ProtoDSPayloadType.PROTO_UPS_V1_CHART_META_UPDATE_REQ;
            set => __pbn__PayloadType = value;
        }
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;

        /// <summary>
        /// The four required strings have no fallback getter, so each reads as null on a new
        /// instance until it is assigned.
        /// </summary>
        [ProtoMember(2, Name = "uuid", IsRequired = true)]
        public string Uuid { get; set; }

        [ProtoMember(3, Name = "workspace", IsRequired = true)]
        public string Workspace { get; set; }

        [ProtoMember(4, Name = "symbolName", IsRequired = true)]
        public string SymbolName { get; set; }

        [ProtoMember(5, Name = "period", IsRequired = true)]
        public string Period { get; set; }

        void ILoggableProtoObject.Log(IProtoLogBuilder builder)
        {
            builder.Property(Period, nameof(Period)).Property(SymbolName, nameof(SymbolName)).Property(Uuid, nameof(Uuid)).Property(Workspace, nameof(Workspace));
        }
        uint IHasPayloadType.PayloadType => (uint)PayloadType;
    }
}
