/*
 * Request and response for listing exposure per symbol. The request carries only its payload type
 * and a required book type that starts as ALL_BOOKS_REQUEST. The response carries a list of
 * exposure symbol records. Both implement Log and the uint PayloadType explicitly, so those
 * members are reachable only through ILoggableProtoObject and IHasPayloadType, and DebuggerDisplay
 * shows the main fields in the debugger.
 */
using System.Collections.Generic;

namespace Core.Protobuf.Server.Common
{
    [global::ProtoBuf.ProtoContract()]
    [global::System.Diagnostics.DebuggerDisplay("BookType:{BookType};PayloadType:{PayloadType}")]
    public class ProtoExposureSymbolListReq : global::ProtoBuf.IExtensible, Core.Protobuf.Common.ILoggableProtoObject, Core.Protobuf.Common.IHasPayloadType
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [global::ProtoBuf.ProtoMember(1, Name = @"payloadType")]
        [global::System.ComponentModel.DefaultValue(ProtoCSPayloadType.PROTO_EXPOSURE_SYMBOL_LIST_REQ)]
        public ProtoCSPayloadType PayloadType
        {
            // Unset reads as PROTO_EXPOSURE_SYMBOL_LIST_REQ, and ShouldSerializePayloadType keeps
            // field 1 off the wire until a value is assigned.
            get => __pbn__PayloadType ?? ProtoCSPayloadType.PROTO_EXPOSURE_SYMBOL_LIST_REQ;
            set => __pbn__PayloadType = value;
        }
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;
        private ProtoCSPayloadType? __pbn__PayloadType;

        /// <summary>
        /// Required, so protobuf-net always writes field 2; a request that never sets BookType
        /// therefore sends ALL_BOOKS_REQUEST explicitly rather than omitting it.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, Name = @"bookType", IsRequired = true)]
        public ProtoBookRequestType BookType { get; set; } = ProtoBookRequestType.ALL_BOOKS_REQUEST;

        void global::Core.Protobuf.Common.ILoggableProtoObject.Log(Core.Protobuf.Common.IProtoLogBuilder builder)
        {
            // BookType always has a value, so it is logged without a set flag, unlike the optional
            // fields in the history messages.
            builder.Property(BookType, "BookType");
        }

        uint global::Core.Protobuf.Common.IHasPayloadType.PayloadType
        {
            get
            {
                return (uint)this.PayloadType;
            }
        }
    }

    [global::ProtoBuf.ProtoContract()]
    [global::System.Diagnostics.DebuggerDisplay("ExposureSymbolRecord:{ExposureSymbolRecord};PayloadType:{PayloadType}")]
    public class ProtoExposureSymbolListRes : global::ProtoBuf.IExtensible, Core.Protobuf.Common.ILoggableProtoObject, Core.Protobuf.Common.IHasPayloadType
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [global::ProtoBuf.ProtoMember(1, Name = @"payloadType")]
        [global::System.ComponentModel.DefaultValue(ProtoCSPayloadType.PROTO_EXPOSURE_SYMBOL_LIST_RES)]
        public ProtoCSPayloadType PayloadType
        {
            get => __pbn__PayloadType ?? ProtoCSPayloadType.PROTO_EXPOSURE_SYMBOL_LIST_RES;
            set => __pbn__PayloadType = value;
        }
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;
        private ProtoCSPayloadType? __pbn__PayloadType;

        /// <summary>
        /// Never null: created empty and get-only, so deserialization fills this instance's list,
        /// and an empty result writes no field 2.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, Name = @"exposureSymbolRecord")]
        public global::System.Collections.Generic.List<ProtoExposureSymbolRecord> ExposureSymbolRecord { get; } = new global::System.Collections.Generic.List<ProtoExposureSymbolRecord>();

        void global::Core.Protobuf.Common.ILoggableProtoObject.Log(Core.Protobuf.Common.IProtoLogBuilder builder)
        {
            // ListPropertyOptions.None is passed here as in the other list responses; only
            // ProtoServerSettingsRes passes LogAll.
            builder.ListProperty(ExposureSymbolRecord, "ExposureSymbolRecord", Core.Protobuf.Common.ListPropertyOptions.None);
        }

        uint global::Core.Protobuf.Common.IHasPayloadType.PayloadType
        {
            get
            {
                return (uint)this.PayloadType;
            }
        }
    }

}
