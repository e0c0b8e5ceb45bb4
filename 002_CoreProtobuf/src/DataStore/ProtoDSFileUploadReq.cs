/*
 * Declares a protobuf-net request that carries a file's bytes in field 3 and its file type in
 * field 2, both marked required, plus an optional payload type in field 1. When the payload type
 * was never set it reads as the upload-request value, and IHasPayloadType exposes it as a uint.
 */
namespace Core.Protobuf.DataStore
{
    using System.ComponentModel;
    using System.Diagnostics;

    using global::ProtoBuf;

    using Core.Protobuf.Common;

    [ProtoContract]
    [DebuggerDisplay("Data:{Data};PayloadType:{PayloadType};Type:{Type}")]
    public class ProtoDSFileUploadReq : IExtensible, ILoggableProtoObject, IHasPayloadType
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// Null means the payload type is unset. The getter then returns the upload-request value
        /// and ShouldSerializePayloadType is false, so the field is not written.
        /// </summary>
        private ProtoDSPayloadType? __pbn__PayloadType;
        [ProtoMember(1, Name = @"payloadType")]
        [DefaultValue(ProtoDSPayloadType.PROTO_DS_FILE_UPLOAD_REQ)]
        public ProtoDSPayloadType PayloadType
        {
            get => __pbn__PayloadType ?? ProtoDSPayloadType.PROTO_DS_FILE_UPLOAD_REQ;
            set => __pbn__PayloadType = value;
        }
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;

        [ProtoMember(3, Name = "data", IsRequired = true)]
        public byte[] Data { get; set; }

        void ILoggableProtoObject.Log(IProtoLogBuilder builder)
        {
            builder.Property(Data, nameof(Data)).Property(Type, nameof(Type));
        }
        uint IHasPayloadType.PayloadType => (uint)PayloadType;

        /// <summary>
        /// A new instance starts with the full backtesting report type, so a request nobody touches
        /// still sends that value, because the field is required.
        /// </summary>
        [ProtoMember(2, Name = "type", IsRequired = true)]
        public ProtoDSFileType Type { get; set; } = ProtoDSFileType.BACKTESTING_REPORT_FULL;
    }
}
