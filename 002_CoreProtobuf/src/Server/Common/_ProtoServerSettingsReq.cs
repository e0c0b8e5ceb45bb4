/*
 * Server settings request, which carries nothing but its payload type, and the response, which
 * carries a list of ProtoServerSetting entries. Both expose the payload type as a uint through
 * IHasPayloadType; only the response implements ILoggableProtoObject.
 */
using System.Collections.Generic;

namespace Core.Protobuf.Server.Common
{
    [global::ProtoBuf.ProtoContract()]
    public class ProtoServerSettingsReq : global::ProtoBuf.IExtensible, Core.Protobuf.Common.IHasPayloadType
    {
        /// <summary>
        /// Holds unknown fields read during deserialization, so protobuf-net can write them back
        /// when the message is serialized again.
        /// </summary>
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [global::ProtoBuf.ProtoMember(1, Name = @"payloadType")]
        [global::System.ComponentModel.DefaultValue(ProtoCSPayloadType.PROTO_SERVER_SETTINGS_REQ)]
        public ProtoCSPayloadType PayloadType
        {
            // Unset reads as PROTO_SERVER_SETTINGS_REQ, so an empty instance already identifies
            // itself; field 1 is written only once it is assigned.
            get => __pbn__PayloadType ?? ProtoCSPayloadType.PROTO_SERVER_SETTINGS_REQ;
            set => __pbn__PayloadType = value;
        }
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;
        private ProtoCSPayloadType? __pbn__PayloadType;

        uint Core.Protobuf.Common.IHasPayloadType.PayloadType
        {
            get
            {
                return (uint)this.PayloadType;
            }
        }
    }

    [global::ProtoBuf.ProtoContract()]
    public class ProtoServerSettingsRes : global::ProtoBuf.IExtensible, Core.Protobuf.Common.IHasPayloadType, Core.Protobuf.Common.ILoggableProtoObject
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [global::ProtoBuf.ProtoMember(1, Name = @"payloadType")]
        [global::System.ComponentModel.DefaultValue(ProtoCSPayloadType.PROTO_SERVER_SETTINGS_RES)]
        public ProtoCSPayloadType PayloadType
        {
            // Unset reads as PROTO_SERVER_SETTINGS_RES; ResetPayloadType returns it to unset,
            // which takes the field back off the wire.
            get => __pbn__PayloadType ?? ProtoCSPayloadType.PROTO_SERVER_SETTINGS_RES;
            set => __pbn__PayloadType = value;
        }
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;
        private ProtoCSPayloadType? __pbn__PayloadType;

        /// <summary>
        /// Get-only and created empty, so it is never null and deserialization appends settings to
        /// this list.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, Name = @"serverSetting")]
        public global::System.Collections.Generic.List<ProtoServerSetting> ServerSetting { get; } = new global::System.Collections.Generic.List<ProtoServerSetting>();

        uint Core.Protobuf.Common.IHasPayloadType.PayloadType
        {
            get { return (uint)this.PayloadType; }
        }

        public void Log(Core.Protobuf.Common.IProtoLogBuilder protoLogger)
        {
            // Logs the settings with ListPropertyOptions.LogAll, where every other list response
            // in these messages passes None.
            protoLogger.ListProperty(ServerSetting, "ServerSetting", Core.Protobuf.Common.ListPropertyOptions.LogAll);
        }
    }
}
