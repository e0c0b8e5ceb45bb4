/*
 * Carries a page of ProtoRangebar entries with a HasMore flag and an optional error code, tagged
 * by a payload type that defaults to the range bar response. HasMore and ErrorCode keep nullable
 * backing fields, so an unset flag reads false and an unset error reads as an empty string while
 * their ShouldSerialize checks stay false. Log writes the bar list first, then the two optional
 * fields with their presence flags.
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
    /// Response to ProtoGetRangebarReq; a set ErrorCode (e.g. REQUEST_FREQUENCY_EXCEEDED) means no
    /// bars. The last bar has no Close while it is still forming.
    /// </summary>
    [ProtoContract()]
    [DebuggerDisplay("ErrorCode:{ErrorCode};HasMore:{HasMore}")]
    public class ProtoGetRangebarRes : IExtensible, IHasPayloadType, ILoggableProtoObject
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, Name = @"payloadType")]
        [DefaultValue(ProtoCSPayloadType.PROTO_GET_RANGE_RES)]
        public ProtoCSPayloadType PayloadType
        {
            get => __pbn__PayloadType ?? ProtoCSPayloadType.PROTO_GET_RANGE_RES;
            set => __pbn__PayloadType = value;
        }
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;
        private ProtoCSPayloadType? __pbn__PayloadType;

        /// <summary>
        /// Get-only and created empty, so bars are appended in place and the list cannot be
        /// replaced.
        /// </summary>
        [ProtoMember(2, Name = @"rangebar")]
        public List<ProtoRangebar> Rangebar { get; } = new List<ProtoRangebar>();

        [ProtoMember(3, Name = @"hasMore")]
        public bool HasMore
        {
            get => __pbn__HasMore.GetValueOrDefault();
            set => __pbn__HasMore = value;
        }
        public bool ShouldSerializeHasMore() => __pbn__HasMore != null;
        public void ResetHasMore() => __pbn__HasMore = null;
        private bool? __pbn__HasMore;

        [ProtoMember(4, Name = @"errorCode")]
        [DefaultValue("")]
        public string ErrorCode
        {
            // The getter never returns null, so callers should test ShouldSerializeErrorCode or
            // check the string for emptiness; assigning null unsets it again.
            get => __pbn__ErrorCode ?? "";
            set => __pbn__ErrorCode = value;
        }
        public bool ShouldSerializeErrorCode() => __pbn__ErrorCode != null;
        public void ResetErrorCode() => __pbn__ErrorCode = null;
        private string __pbn__ErrorCode;

        uint IHasPayloadType.PayloadType => (uint)PayloadType;

        public void Log(IProtoLogBuilder builder)
        {
            builder.ListProperty(Rangebar, nameof(Rangebar))
                .Property(HasMore, ShouldSerializeHasMore(), nameof(HasMore))
                .Property(ErrorCode, ShouldSerializeErrorCode(), nameof(ErrorCode));
        }
    }
}
