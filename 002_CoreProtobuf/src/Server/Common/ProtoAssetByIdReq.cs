/*
 * A protobuf-net request that carries a list of asset ids, with SetId letting code that works on
 * IRequestableById fill it with a single id.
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
    /// Request for assets by id; several ids can be asked for in one message.
    /// </summary>
    [ProtoContract()]
    public class ProtoAssetByIdReq : IExtensible, IHasPayloadType, ILoggableProtoObject, IRequestableById<ProtoAssetByIdReq>
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, Name = @"payloadType")]
        [DefaultValue(ProtoCSPayloadType.PROTO_ASSET_BY_ID_REQ)]
        public ProtoCSPayloadType PayloadType
        {
            get => __pbn__PayloadType ?? ProtoCSPayloadType.PROTO_ASSET_BY_ID_REQ;
            set => __pbn__PayloadType = value;
        }
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;
        private ProtoCSPayloadType? __pbn__PayloadType;

        /// <summary>
        /// Packed, so all ids go in one length-delimited field; it starts as an empty array, so an
        /// untouched request sends no ids.
        /// </summary>
        [ProtoMember(2, Name = @"assetId", IsPacked = true)]
        public long[] AssetId { get; set; } = System.Array.Empty<long>();

        /// <summary>
        /// Replaces the whole array: after AssetId = {1, 2}, SetId(7) leaves {7}.
        /// </summary>
        public void SetId(long value) => AssetId = new[] { value };

        /// <summary>
        /// Casts through the PayloadType getter, so an unset value yields PROTO_ASSET_BY_ID_REQ.
        /// </summary>
        uint IHasPayloadType.PayloadType => (uint)PayloadType;

        public void Log(IProtoLogBuilder builder)
        {
            builder.ListProperty(AssetId, nameof(AssetId));
        }
    }
}
