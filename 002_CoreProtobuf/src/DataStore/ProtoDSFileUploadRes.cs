/*
 * Holds the protobuf-net response to a file upload: a URL string and an optional payload type that
 * falls back to the upload-response value. Each field has a nullable backing field and a
 * ShouldSerialize method, so it is written only after it has been set. Logging reports the URL
 * together with that presence flag.
 */
namespace Core.Protobuf.DataStore
{
    using System.ComponentModel;
    using System.Diagnostics;

    using global::ProtoBuf;

    using Core.Protobuf.Common;

    [ProtoContract()]
    [DebuggerDisplay("PayloadType:{PayloadType};Url:{Url}")]
    public class ProtoDSFileUploadRes : IExtensible, ILoggableProtoObject, IHasPayloadType
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        private ProtoDSPayloadType? __pbn__PayloadType;
        [ProtoMember(1, Name = @"payloadType")]
        [DefaultValue(ProtoDSPayloadType.PROTO_DS_FILE_UPLOAD_RES)]
        public ProtoDSPayloadType PayloadType
        {
            get => __pbn__PayloadType ?? ProtoDSPayloadType.PROTO_DS_FILE_UPLOAD_RES;
            set => __pbn__PayloadType = value;
        }
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;

        /// <summary>
        /// Null means unset: Url then reads as "" and is not written. Assigning "" explicitly makes
        /// ShouldSerializeUrl true and sends an empty string, and assigning null acts like
        /// ResetUrl.
        /// </summary>
        private string __pbn__Url;
        [ProtoMember(2, Name = @"url")]
        [DefaultValue("")]
        public string Url
        {
            get => __pbn__Url ?? "";
            set => __pbn__Url = value;
        }
        public bool ShouldSerializeUrl() => __pbn__Url != null;
        public void ResetUrl() => __pbn__Url = null;

        void ILoggableProtoObject.Log(IProtoLogBuilder builder)
        {
            builder
               .Property(Url, ShouldSerializeUrl(), nameof(Url))
               ;
        }
        uint IHasPayloadType.PayloadType => (uint)PayloadType;
    }
}
