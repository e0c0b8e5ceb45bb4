/*
 * A protobuf-net request whose only field is its payload type, which defaults to
 * CH_MANAGER_GET_CTID_LIST_REQ. Undeclared incoming fields are held in the extension store.
 */
using Core.Protobuf.Common;
using ProtoBuf;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;

namespace Core.Protobuf.CId.Messages
{
    [ProtoContract()]
    public class ProtoCHManagerCtidListReq : IExtensible, IHasPayloadType
    {
        /// <summary>
        /// The store is created only when createIfMissing is true.
        /// </summary>
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, Name = @"payloadType")]
        [DefaultValue(ProtoCHPayloadType.CH_MANAGER_GET_CTID_LIST_REQ)]
        public ProtoCHPayloadType PayloadType
        {
            // Null means unset. The getter then yields the default and nothing is serialized until
            // the property is assigned.
            get => __pbn__PayloadType ?? ProtoCHPayloadType.CH_MANAGER_GET_CTID_LIST_REQ;
            set => __pbn__PayloadType = value;
        }
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;
        private ProtoCHPayloadType? __pbn__PayloadType;

        uint IHasPayloadType.PayloadType => (uint)PayloadType;
    }
}
