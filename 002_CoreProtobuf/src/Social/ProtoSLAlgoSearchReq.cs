/*
 * Search request whose criteria are a list of algorithm ids, a user id and an availability flag.
 * The scalar criteria track whether they were set, so a receiver can tell a flag left unset from
 * one set to false. The id list has no such tracking and may simply be empty. Log records the list
 * and both scalars with their presence.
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
    /// Search of algorithms by id, by owner or by availability for invitees.
    /// </summary>
    [ProtoContract()]
    [DebuggerDisplay("AvailableForInvitees:{AvailableForInvitees};UserId:{UserId}")]
    public class ProtoSLAlgoSearchReq : IExtensible, IHasPayloadType, ILoggableProtoObject
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, Name = @"payloadType")]
        [DefaultValue(ProtoSocialPayloadType.PROTO_SL_ALGO_SEARCH_REQ)]
        public ProtoSocialPayloadType PayloadType
        {
            get => __pbn__PayloadType ?? ProtoSocialPayloadType.PROTO_SL_ALGO_SEARCH_REQ;
            set => __pbn__PayloadType = value;
        }
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;
        private ProtoSocialPayloadType? __pbn__PayloadType;

        /// <summary>
        /// Packed, so the ids go on the wire as one length-delimited run of varints rather than one
        /// tagged entry per id. It starts as an empty array so that a fresh request iterates
        /// without a null check, and an empty array writes nothing.
        /// </summary>
        [ProtoMember(2, Name = @"algorithmId", IsPacked = true)]
        public long[] AlgorithmId { get; set; } = System.Array.Empty<long>();

        [ProtoMember(3, Name = @"userId")]
        public long UserId
        {
            get => __pbn__UserId.GetValueOrDefault();
            set => __pbn__UserId = value;
        }
        public bool ShouldSerializeUserId() => __pbn__UserId != null;
        public void ResetUserId() => __pbn__UserId = null;
        private long? __pbn__UserId;

        [ProtoMember(4, Name = @"availableForInvitees")]
        public bool AvailableForInvitees
        {
            // Unset reads as false, the same as an explicit false; only
            // ShouldSerializeAvailableForInvitees distinguishes them.
            get => __pbn__AvailableForInvitees.GetValueOrDefault();
            set => __pbn__AvailableForInvitees = value;
        }
        public bool ShouldSerializeAvailableForInvitees() => __pbn__AvailableForInvitees != null;
        public void ResetAvailableForInvitees() => __pbn__AvailableForInvitees = null;
        private bool? __pbn__AvailableForInvitees;

        uint IHasPayloadType.PayloadType => (uint)PayloadType;

        public void Log(IProtoLogBuilder builder)
        {
            // ListProperty takes no presence flag, since a repeated field has none; an empty array
            // is simply empty.
            builder.ListProperty(AlgorithmId, nameof(AlgorithmId))
                .Property(UserId, ShouldSerializeUserId(), nameof(UserId))
                .Property(AvailableForInvitees, ShouldSerializeAvailableForInvitees(), nameof(AvailableForInvitees));
        }
    }
}
