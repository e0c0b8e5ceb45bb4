/*
 * Asks for an account's balance operations in a time range set by two required bounds in Unix
 * milliseconds. Both bounds are always written, even when 0, and Log reports them as plain
 * numbers.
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
    /// Asks for the balance operations between two times, in Unix milliseconds.
    /// </summary>
    [ProtoContract()]
    [DebuggerDisplay("FromTime:{FromTime};ToTime:{ToTime}")]
    public class ProtoXGetAccountHistoryReq : IExtensible, IHasPayloadType, ILoggableProtoObject
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, Name = @"payloadType")]
        [DefaultValue(ProtoCSPayloadType.PROTO_XGET_ACCOUNT_HISTORY_REQ)]
        public ProtoCSPayloadType PayloadType
        {
            get => __pbn__PayloadType ?? ProtoCSPayloadType.PROTO_XGET_ACCOUNT_HISTORY_REQ;
            set => __pbn__PayloadType = value;
        }
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;
        private ProtoCSPayloadType? __pbn__PayloadType;

        /// <summary>
        /// Example: FromTime 1,700,000,000,000 and ToTime 1,700,086,400,000 are 86,400,000 ms
        /// apart, which is one day. This type does not say whether each bound is inclusive.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"fromTime")]
        public long FromTime { get; set; }

        /// <summary>
        /// Nothing here checks that ToTime is at or after FromTime; the message carries whatever
        /// pair it is given.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name = @"toTime")]
        public long ToTime { get; set; }

        uint IHasPayloadType.PayloadType => (uint)PayloadType;

        public void Log(IProtoLogBuilder builder)
        {
            builder.Property(FromTime, nameof(FromTime))
                .Property(ToTime, nameof(ToTime));
        }
    }
}
