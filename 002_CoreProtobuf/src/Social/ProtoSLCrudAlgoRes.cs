/*
 * Response message that returns one algorithm id, as an optional long after the payload type.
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
    /// Response to ProtoSLCrudAlgoReq: the id of the algorithm.
    /// </summary>
    [ProtoContract()]
    [DebuggerDisplay("AlgorithmId:{AlgorithmId}")]
    public class ProtoSLCrudAlgoRes : IExtensible, IHasPayloadType, ILoggableProtoObject
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, Name = @"payloadType")]
        [DefaultValue(ProtoSocialPayloadType.PROTO_SL_CRUD_ALGO_RES)]
        public ProtoSocialPayloadType PayloadType
        {
            get => __pbn__PayloadType ?? ProtoSocialPayloadType.PROTO_SL_CRUD_ALGO_RES;
            set => __pbn__PayloadType = value;
        }
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;
        private ProtoSocialPayloadType? __pbn__PayloadType;

        [ProtoMember(2, Name = @"algorithmId")]
        public long AlgorithmId
        {
            // Unset reads as 0, yet an id explicitly set to 0 is still written, because
            // ShouldSerializeAlgorithmId checks the backing field, not the value.
            get => __pbn__AlgorithmId.GetValueOrDefault();
            set => __pbn__AlgorithmId = value;
        }
        public bool ShouldSerializeAlgorithmId() => __pbn__AlgorithmId != null;
        public void ResetAlgorithmId() => __pbn__AlgorithmId = null;
        /// <summary>
        /// Null until it is assigned or decoded; ResetAlgorithmId returns the message to that
        /// state.
        /// </summary>
        private long? __pbn__AlgorithmId;

        uint IHasPayloadType.PayloadType => (uint)PayloadType;

        public void Log(IProtoLogBuilder builder)
        {
            // The presence flag goes with the value, so a missing id and a zero id reach the log
            // builder as different inputs.
            builder.Property(AlgorithmId, ShouldSerializeAlgorithmId(), nameof(AlgorithmId));
        }
    }
}
