/*
 * Event message telling a client that an algorithm changed, identified by an algorithm id and a
 * user id. Every field keeps a nullable backing value, so presence is tracked apart from the
 * value. Getters fall back to a default, ShouldSerializeX reports whether the field was set, and
 * ResetX clears it. protobuf-net calls the ShouldSerialize methods while writing, so only set
 * fields reach the wire. Log hands the same presence flags to the log builder.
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
    /// An algorithm of the user, or one shared with him, changed.
    /// </summary>
    [ProtoContract()]
    [DebuggerDisplay("AlgorithmId:{AlgorithmId};UserId:{UserId}")]
    public class ProtoSLAlgoHasChangesEvent : IExtensible, IHasPayloadType, ILoggableProtoObject
    {
        /// <summary>
        /// Holds fields that protobuf-net reads but this contract does not declare, so they survive
        /// a read and a later write.
        /// </summary>
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, Name = @"payloadType")]
        [DefaultValue(ProtoSocialPayloadType.PROTO_SL_ALGO_HAS_CHANGES_EVENT)]
        public ProtoSocialPayloadType PayloadType
        {
            // Unset reads as this message's own type, and the field is written only after an
            // explicit set.
            get => __pbn__PayloadType ?? ProtoSocialPayloadType.PROTO_SL_ALGO_HAS_CHANGES_EVENT;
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
        private long? __pbn__AlgorithmId;

        [ProtoMember(3, Name = @"userId")]
        public long UserId
        {
            get => __pbn__UserId.GetValueOrDefault();
            set => __pbn__UserId = value;
        }
        public bool ShouldSerializeUserId() => __pbn__UserId != null;
        public void ResetUserId() => __pbn__UserId = null;
        private long? __pbn__UserId;

        uint IHasPayloadType.PayloadType => (uint)PayloadType;

        public void Log(IProtoLogBuilder builder)
        {
            builder.Property(AlgorithmId, ShouldSerializeAlgorithmId(), nameof(AlgorithmId))
                .Property(UserId, ShouldSerializeUserId(), nameof(UserId));
        }
    }
}
