/*
 * A protobuf-net response holding a list of ProtoAsset entries, with the payload type reading
 * PROTO_ASSET_BY_ID_RES when unset and Log handing the list to the builder.
 */
using Core.Protobuf.Common;
using Core.Protobuf.Server.Interfaces;
using ProtoBuf;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;

namespace Core.Protobuf.Server.Common
{
    /// <summary>
    /// Response to ProtoAssetByIdReq: the assets found, in no particular order; an unknown id is
    /// left out.
    /// </summary>
    [ProtoContract()]
    public class ProtoAssetByIdRes : IExtensible, IHasPayloadType, ILoggableProtoObject, IProtoAssetCollectionResponse
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, Name = @"payloadType")]
        [DefaultValue(ProtoCSPayloadType.PROTO_ASSET_BY_ID_RES)]
        public ProtoCSPayloadType PayloadType
        {
            get => __pbn__PayloadType ?? ProtoCSPayloadType.PROTO_ASSET_BY_ID_RES;
            set => __pbn__PayloadType = value;
        }
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;
        private ProtoCSPayloadType? __pbn__PayloadType;

        /// <summary>
        /// Getter-only and created with the instance, so it is never null; protobuf-net adds
        /// decoded entries to this list, and code fills it with Asset.Add rather than by
        /// assignment.
        /// </summary>
        [ProtoMember(2, Name = @"asset")]
        public List<ProtoAsset> Asset { get; } = new List<ProtoAsset>();

        uint IHasPayloadType.PayloadType => (uint)PayloadType;

        public void Log(IProtoLogBuilder builder)
        {
            // The whole list goes to ListProperty; an empty list is passed as is.
            builder.ListProperty(Asset, nameof(Asset));
        }
    }
}
