/*
 * Requests the list of mirroring accounts. It has no content beyond its type code, which falls
 * back to the request value while unset and is written only once assigned.
 */
using Core.Protobuf.Common;
using ProtoBuf;
using System.ComponentModel;

namespace Core.Protobuf.JavaMirror.Messages
{
    [ProtoContract()]
    public partial class ProtoCHManagerGetMirroringAccountsListReq : IExtensible, IHasPayloadType
    {
        /// <summary>
        /// Keeps unknown fields met while reading, so writing the message again does not drop them.
        /// </summary>
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, Name = @"payloadType")]
        [DefaultValue(ProtoCHPayloadType.CH_MANAGER_GET_MIRRORING_ACCOUNTS_LIST_REQ)]
        public ProtoCHPayloadType PayloadType
        {
            get => __pbn__PayloadType ?? ProtoCHPayloadType.CH_MANAGER_GET_MIRRORING_ACCOUNTS_LIST_REQ;
            set => __pbn__PayloadType = value;
        }

        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;
        private ProtoCHPayloadType? __pbn__PayloadType;

        /// <summary>
        /// Gives the interface the enum's numeric value, which is the code other handlers compare
        /// against.
        /// </summary>
        uint IHasPayloadType.PayloadType => (uint) PayloadType;
    }
}
