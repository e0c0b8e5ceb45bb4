/*
 * Search response that returns the matching algorithms as a list of ProtoSLAlgoInfo messages after
 * its payload type.
 */
using Core.Protobuf.Common;
using Core.Protobuf.Server.Interfaces;
using ProtoBuf;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;

namespace Core.Protobuf.Social
{
    /// <summary>
    /// Response to ProtoSLAlgoSearchReq.
    /// </summary>
    [ProtoContract()]
    public class ProtoSLAlgoSearchRes : IExtensible, IHasPayloadType, ILoggableProtoObject
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, Name = @"payloadType")]
        [DefaultValue(ProtoSocialPayloadType.PROTO_SL_ALGO_SEARCH_RES)]
        public ProtoSocialPayloadType PayloadType
        {
            get => __pbn__PayloadType ?? ProtoSocialPayloadType.PROTO_SL_ALGO_SEARCH_RES;
            set => __pbn__PayloadType = value;
        }
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;
        private ProtoSocialPayloadType? __pbn__PayloadType;

        /// <summary>
        /// Get-only and created with the instance: protobuf-net adds decoded entries into this
        /// list, and callers fill it with Add rather than assigning a new one. No matches means an
        /// empty list, and nothing is written for field 2.
        /// </summary>
        [ProtoMember(2, Name = @"algoInfo")]
        public List<ProtoSLAlgoInfo> AlgoInfo { get; } = new List<ProtoSLAlgoInfo>();

        uint IHasPayloadType.PayloadType => (uint)PayloadType;

        public void Log(IProtoLogBuilder builder)
        {
            // Every entry goes to the log builder as one list property.
            builder.ListProperty(AlgoInfo, nameof(AlgoInfo));
        }
    }
}
