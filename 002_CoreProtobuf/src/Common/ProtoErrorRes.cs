/*
 * Defines the generic error reply as a protobuf-net message with a required error code string and
 * an optional description. Its payload tag uses ProtoPayloadType rather than the cloud tag enum
 * and reads as ErrorRes when unset. The class also implements IErrorResponse alongside the logging
 * and payload-type interfaces.
 */
using ProtoBuf;
using System.ComponentModel;
using System.Diagnostics;

namespace Core.Protobuf.Common
{
    /// <summary>
    /// Generic error reply of a server: a required error code and an optional description.
    /// </summary>
    [ProtoContract()]
    [DebuggerDisplay("Description:{Description};ErrorCode:{ErrorCode};PayloadType:{PayloadType}")]
    public class ProtoErrorRes : IExtensible, IHasPayloadType, ILoggableProtoObject, IErrorResponse
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, Name = @"payloadType")]
        [DefaultValue(ProtoPayloadType.ErrorRes)]
        public ProtoPayloadType PayloadType
        {
            get => __pbn__PayloadType ?? ProtoPayloadType.ErrorRes;
            set => __pbn__PayloadType = value;
        }
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;
        private ProtoPayloadType? __pbn__PayloadType;

        /// <summary>
        /// Required, so it is written even when empty.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"errorCode")]
        public string ErrorCode { get; set; }

        [ProtoMember(3, Name = @"description")]
        [DefaultValue("")]
        public string Description
        {
            // An unset description reads as an empty string but is not written, and the log marks
            // it as unspecified.
            get => __pbn__Description ?? "";
            set => __pbn__Description = value;
        }
        public bool ShouldSerializeDescription() => __pbn__Description != null;
        public void ResetDescription() => __pbn__Description = null;
        private string __pbn__Description;

        /// <summary>
        /// Exposes the tag as the plain number that mapping modules switch on.
        /// </summary>
        uint IHasPayloadType.PayloadType => (uint)PayloadType;

        public void Log(IProtoLogBuilder builder)
        {
            builder.Property(ErrorCode, nameof(ErrorCode))
                .Property(Description, ShouldSerializeDescription(), nameof(Description));
        }
    }
}
