/*
 * Holds one invite link for a strategy provider as a protobuf-net message with four required
 * fields and one optional MarkedByUser flag, and writes its properties to an IProtoLogBuilder
 * through Log.
 */
using Core.Protobuf.Common;
using ProtoBuf;
using System.Diagnostics;

namespace Core.Protobuf.JavaMirror.Messages
{
    [ProtoContract]
    [DebuggerDisplay("InviteLinkCode:{InviteLinkCode};InviteLinkId:{InviteLinkId};InviteLinkStatus:{InviteLinkStatus};MarkedByUser:{MarkedByUser};StrategyProviderId:{StrategyProviderId}")]
    public class ProtoJMInviteLink : IExtensible, ILoggableProtoObject
    {
        [ProtoMember(1, Name = @"strategyProviderId", IsRequired = true)]
        public long StrategyProviderId { get; set; }
        [ProtoMember(2, Name = @"inviteLinkCode", IsRequired = true)]
        public string InviteLinkCode { get; set; }
        [ProtoMember(3, Name = @"inviteLinkId", IsRequired = true)]
        public long InviteLinkId { get; set; }
        [ProtoMember(4, Name = @"inviteLinkStatus", IsRequired = true)]
        public ProtoJMInviteLinkStatus InviteLinkStatus { get; set; }
        /// <summary>
        /// MarkedByUser is stored as a nullable bool. When unset it reads false and is not
        /// serialized, an assigned false is written, and ResetMarkedByUser restores the unset
        /// state.
        /// </summary>
        [ProtoMember(5, Name = @"markedByUser", IsRequired = false)]
        public bool MarkedByUser
        {
            get => __pbn__MarkedByUser ?? default;
            set => __pbn__MarkedByUser = value;
        }
        public bool ShouldSerializeMarkedByUser() => __pbn__MarkedByUser != null;
        public void ResetMarkedByUser() => __pbn__MarkedByUser = null;
        private bool? __pbn__MarkedByUser;

        /// <summary>
        /// Keeps unrecognised wire fields so they are written back out again.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        private IExtension __pbn__extensionData;

        /// <summary>
        /// Properties are logged alphabetically. MarkedByUser travels with its set flag, while the
        /// required fields are passed without one.
        /// </summary>
        void ILoggableProtoObject.Log(IProtoLogBuilder builder)
            => builder.Property(InviteLinkCode, nameof(InviteLinkCode))
                    .Property(InviteLinkId, nameof(InviteLinkId))
                    .Property(InviteLinkStatus, nameof(InviteLinkStatus))
                    .Property(MarkedByUser, ShouldSerializeMarkedByUser(), nameof(MarkedByUser))
                    .Property(StrategyProviderId, nameof(StrategyProviderId));
    }
}
