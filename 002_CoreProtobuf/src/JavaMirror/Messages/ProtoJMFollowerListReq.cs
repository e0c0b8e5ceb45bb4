/*
 * Request with no data beyond its payload tag. The tag defaults to the follower-list request
 * constant and is readable as a uint through IHasPayloadType.
 */
using Core.Protobuf.Common;
using Core.Protobuf.Server.Interfaces;
using ProtoBuf;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;

namespace Core.Protobuf.JavaMirror.Messages
{
    /// <summary>
    /// Request for the copying accounts of the user.
    /// </summary>
    [ProtoContract()]
    public class ProtoJMFollowerListReq : IExtensible, IHasPayloadType
    {
        /// <summary>
        /// Keeps unknown wire fields, so protobuf-net can write them back unchanged.
        /// </summary>
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, Name = @"payloadType")]
        [DefaultValue(ProtoCHPayloadType.JM_FOLLOWER_LIST_REQ)]
        public ProtoCHPayloadType PayloadType
        {
            get => __pbn__PayloadType ?? ProtoCHPayloadType.JM_FOLLOWER_LIST_REQ;
            set => __pbn__PayloadType = value;
        }
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;
        /// <summary>
        /// Left null until assigned. The getter then returns the constant, and serialization skips
        /// the field unless it was set explicitly.
        /// </summary>
        private ProtoCHPayloadType? __pbn__PayloadType;

        uint IHasPayloadType.PayloadType => (uint)PayloadType;
    }
}
