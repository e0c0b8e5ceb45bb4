/*
 * Carries a request for deals in a time window, serialised with protobuf-net: fields 2 and 3 hold
 * the window's ends as Unix milliseconds, and field 1 tags the message type. SetFrom and SetTo
 * fill the ends from DateTime values. The payload type is exposed both as the enum and, through
 * IHasPayloadType, as a uint. Log writes both ends as timestamps.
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
    /// Request for the deals of the partner's traders between two times (Unix milliseconds).
    /// </summary>
    [ProtoContract()]
    [DebuggerDisplay("FromTimestamp:{FromTimestamp};ToTimestamp:{ToTimestamp}")]
    public class ProtoIntroducingBrokerDealListReq : IExtensible, IHasPayloadType, ILoggableProtoObject, IRangeable
    {
        /// <summary>
        /// Holds fields this contract does not know, so a message that is read and written again
        /// keeps them.
        /// </summary>
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, Name = @"payloadType")]
        [DefaultValue(ProtoCSPayloadType.PROTO_INTRODUCING_BROKER_DEAL_LIST_REQ)]
        public ProtoCSPayloadType PayloadType
        {
            // Falls back to this message's own type when unset, so a new instance reports the
            // right type even though field 1 is not written until it is assigned.
            get => __pbn__PayloadType ?? ProtoCSPayloadType.PROTO_INTRODUCING_BROKER_DEAL_LIST_REQ;
            set => __pbn__PayloadType = value;
        }
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;
        private ProtoCSPayloadType? __pbn__PayloadType;

        /// <summary>
        /// IsRequired makes protobuf-net always write this field, even when it is 0.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"fromTimestamp")]
        public long FromTimestamp { get; set; }

        [ProtoMember(3, IsRequired = true, Name = @"toTimestamp")]
        public long ToTimestamp { get; set; }

        public void SetFrom(System.DateTime value) => FromTimestamp = UnixTimeFormatHelper.GetTotalMillisecondsFrom1970(value);
        public void SetTo(System.DateTime value) => ToTimestamp = UnixTimeFormatHelper.GetTotalMillisecondsFrom1970(value);

        uint IHasPayloadType.PayloadType => (uint)PayloadType;

        public void Log(IProtoLogBuilder builder)
        {
            builder.TimestampProperty(FromTimestamp, nameof(FromTimestamp))
                .TimestampProperty(ToTimestamp, nameof(ToTimestamp));
        }
    }
}
