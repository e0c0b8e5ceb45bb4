/*
 * Response message returning two counters: a total of invited traders and a count of active ones.
 * Both are optional longs with the usual presence pattern, so an unset counter reads as 0 and is
 * not written, while an explicit 0 is written. Nothing here checks one value against the other, so
 * whatever relation they keep comes from the sender.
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
    /// Response to ProtoSLGetMyInvitedTradersReq.
    /// </summary>
    [ProtoContract()]
    [DebuggerDisplay("TotalActiveInvitedTradersCount:{TotalActiveInvitedTradersCount};TotalInvitedTradersCount:{TotalInvitedTradersCount}")]
    public class ProtoSLGetMyInvitedTradersRes : IExtensible, IHasPayloadType, ILoggableProtoObject
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, Name = @"payloadType")]
        [DefaultValue(ProtoSocialPayloadType.PROTO_SL_GET_MY_INVITED_TRADERS_RES)]
        public ProtoSocialPayloadType PayloadType
        {
            get => __pbn__PayloadType ?? ProtoSocialPayloadType.PROTO_SL_GET_MY_INVITED_TRADERS_RES;
            set => __pbn__PayloadType = value;
        }
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;
        private ProtoSocialPayloadType? __pbn__PayloadType;

        [ProtoMember(2, Name = @"totalInvitedTradersCount")]
        public long TotalInvitedTradersCount
        {
            // A receiver that needs to know whether the sender supplied the total should call
            // ShouldSerializeTotalInvitedTradersCount, since 0 comes back both for a count of none
            // and for unset.
            get => __pbn__TotalInvitedTradersCount.GetValueOrDefault();
            set => __pbn__TotalInvitedTradersCount = value;
        }
        public bool ShouldSerializeTotalInvitedTradersCount() => __pbn__TotalInvitedTradersCount != null;
        public void ResetTotalInvitedTradersCount() => __pbn__TotalInvitedTradersCount = null;
        private long? __pbn__TotalInvitedTradersCount;

        [ProtoMember(3, Name = @"totalActiveInvitedTradersCount")]
        public long TotalActiveInvitedTradersCount
        {
            get => __pbn__TotalActiveInvitedTradersCount.GetValueOrDefault();
            set => __pbn__TotalActiveInvitedTradersCount = value;
        }
        /// <summary>
        /// Checks only the backing field: after TotalActiveInvitedTradersCount = 0 it returns true,
        /// and after ResetTotalActiveInvitedTradersCount it returns false.
        /// </summary>
        public bool ShouldSerializeTotalActiveInvitedTradersCount() => __pbn__TotalActiveInvitedTradersCount != null;
        public void ResetTotalActiveInvitedTradersCount() => __pbn__TotalActiveInvitedTradersCount = null;
        private long? __pbn__TotalActiveInvitedTradersCount;

        uint IHasPayloadType.PayloadType => (uint)PayloadType;

        public void Log(IProtoLogBuilder builder)
        {
            // Both counters go to the log with their presence flags, in field order.
            builder.Property(TotalInvitedTradersCount, ShouldSerializeTotalInvitedTradersCount(), nameof(TotalInvitedTradersCount))
                .Property(TotalActiveInvitedTradersCount, ShouldSerializeTotalActiveInvitedTradersCount(), nameof(TotalActiveInvitedTradersCount));
        }
    }
}
