/*
 * Carries renko history: a start time and start price, a list of ProtoRenkoBid entries, a HasMore
 * flag and an optional error code, tagged by a payload type that defaults to the renko response.
 * Every scalar except the payload type keeps a nullable backing field, so the getters return zero,
 * false or an empty string when unset, while the ShouldSerialize checks report what was really
 * assigned. Log follows field order and logs StartTimestamp as a timestamp with its presence flag.
 */
using Core.Protobuf.Common;
using Core.Protobuf.Server.Interfaces;
using ProtoBuf;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;

namespace Core.Protobuf.Server.Common
{
    [ProtoContract()]
    [DebuggerDisplay("ErrorCode:{ErrorCode};HasMore:{HasMore};StartPrice:{StartPrice};StartTimestamp:{StartTimestamp}")]
    public class ProtoGetRenkoRes : IExtensible, IHasPayloadType, ILoggableProtoObject
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, Name = @"payloadType")]
        [DefaultValue(ProtoCSPayloadType.PROTO_GET_RENKO_RES)]
        public ProtoCSPayloadType PayloadType
        {
            get => __pbn__PayloadType ?? ProtoCSPayloadType.PROTO_GET_RENKO_RES;
            set => __pbn__PayloadType = value;
        }
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;
        private ProtoCSPayloadType? __pbn__PayloadType;

        /// <summary>
        /// StartTimestamp is a long, while the request's timestamps are ulong, so convert
        /// explicitly when copying between them.
        /// </summary>
        [ProtoMember(2, Name = @"startTimestamp")]
        public long StartTimestamp
        {
            get => __pbn__StartTimestamp.GetValueOrDefault();
            set => __pbn__StartTimestamp = value;
        }
        public bool ShouldSerializeStartTimestamp() => __pbn__StartTimestamp != null;
        public void ResetStartTimestamp() => __pbn__StartTimestamp = null;
        private long? __pbn__StartTimestamp;

        /// <summary>
        /// StartPrice is a long, and this type applies no scaling to it.
        /// </summary>
        [ProtoMember(3, Name = @"startPrice")]
        public long StartPrice
        {
            get => __pbn__StartPrice.GetValueOrDefault();
            set => __pbn__StartPrice = value;
        }
        public bool ShouldSerializeStartPrice() => __pbn__StartPrice != null;
        public void ResetStartPrice() => __pbn__StartPrice = null;
        private long? __pbn__StartPrice;

        /// <summary>
        /// Get-only and created empty, so bricks are added in place; an empty list writes nothing
        /// for field 4.
        /// </summary>
        [ProtoMember(4, Name = @"renkobid")]
        public List<ProtoRenkoBid> Renkobid { get; } = new List<ProtoRenkoBid>();

        [ProtoMember(5, Name = @"hasMore")]
        public bool HasMore
        {
            get => __pbn__HasMore.GetValueOrDefault();
            set => __pbn__HasMore = value;
        }
        public bool ShouldSerializeHasMore() => __pbn__HasMore != null;
        public void ResetHasMore() => __pbn__HasMore = null;
        private bool? __pbn__HasMore;

        [ProtoMember(6, Name = @"errorCode")]
        [DefaultValue("")]
        public string ErrorCode
        {
            // Never returns null, because an unset error reads as an empty string; test
            // ShouldSerializeErrorCode to see whether an error was sent.
            get => __pbn__ErrorCode ?? "";
            set => __pbn__ErrorCode = value;
        }
        public bool ShouldSerializeErrorCode() => __pbn__ErrorCode != null;
        public void ResetErrorCode() => __pbn__ErrorCode = null;
        private string __pbn__ErrorCode;

        uint IHasPayloadType.PayloadType => (uint)PayloadType;

        public void Log(IProtoLogBuilder builder)
        {
            builder.TimestampProperty(StartTimestamp, ShouldSerializeStartTimestamp(), nameof(StartTimestamp))
                .Property(StartPrice, ShouldSerializeStartPrice(), nameof(StartPrice))
                .ListProperty(Renkobid, nameof(Renkobid))
                .Property(HasMore, ShouldSerializeHasMore(), nameof(HasMore))
                .Property(ErrorCode, ShouldSerializeErrorCode(), nameof(ErrorCode));
        }
    }
}
