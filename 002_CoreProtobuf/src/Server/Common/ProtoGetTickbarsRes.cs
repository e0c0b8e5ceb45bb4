/*
 * Carries the tick bars that answer a tick bar request, and echoes the symbol and the period as
 * required fields. The bars arrive in a get-only list that protobuf-net fills on read. HasMore and
 * ErrorCode are optional and keep their presence in nullable backing fields. Log writes the echoed
 * keys, the bar list and each optional field together with its ShouldSerialize flag.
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
    /// Response to ProtoGetTickbarsReq, oldest bar first; a set ErrorCode means no bars.
    /// </summary>
    [ProtoContract()]
    [DebuggerDisplay("ErrorCode:{ErrorCode};HasMore:{HasMore};Period:{Period};SymbolId:{SymbolId}")]
    public class ProtoGetTickbarsRes : IExtensible, IHasPayloadType, ILoggableProtoObject
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, Name = @"payloadType")]
        [DefaultValue(ProtoCSPayloadType.PROTO_GET_TICKBARS_RES)]
        public ProtoCSPayloadType PayloadType
        {
            // A new or reset object reports the tick bar response constant, but field 1 is written
            // only after the setter has run.
            get => __pbn__PayloadType ?? ProtoCSPayloadType.PROTO_GET_TICKBARS_RES;
            set => __pbn__PayloadType = value;
        }
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;
        private ProtoCSPayloadType? __pbn__PayloadType;

        [ProtoMember(2, IsRequired = true, Name = @"symbolId")]
        public long SymbolId { get; set; }

        [ProtoMember(3, IsRequired = true, Name = @"period")]
        public ProtoTickbarPeriod Period { get; set; }

        /// <summary>
        /// Never null: created with the object and appended to during deserialization. An empty
        /// list puts no field 4 on the wire.
        /// </summary>
        [ProtoMember(4, Name = @"tickbar")]
        public List<ProtoTickbar> Tickbar { get; } = new List<ProtoTickbar>();

        [ProtoMember(5, Name = @"hasMore")]
        public bool HasMore
        {
            // An absent flag reads false, the same as an explicit false; ShouldSerializeHasMore
            // separates the two cases.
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
            // An unset error reads as the DefaultValue text, so test ShouldSerializeErrorCode
            // rather than the text to know whether one was sent. Assigning any string, even that
            // default, marks the field present and writes it.
            get => __pbn__ErrorCode ?? "";
            set => __pbn__ErrorCode = value;
        }
        /// <summary>
        /// Assigning null through the setter makes this return false again, the same as calling
        /// ResetErrorCode.
        /// </summary>
        public bool ShouldSerializeErrorCode() => __pbn__ErrorCode != null;
        public void ResetErrorCode() => __pbn__ErrorCode = null;
        private string __pbn__ErrorCode;

        /// <summary>
        /// Casts the enum to uint for code that sees the message only through IHasPayloadType.
        /// </summary>
        uint IHasPayloadType.PayloadType => (uint)PayloadType;

        public void Log(IProtoLogBuilder builder)
        {
            builder.Property(SymbolId, nameof(SymbolId))
                .Property(Period, nameof(Period))
                .ListProperty(Tickbar, nameof(Tickbar))
                .Property(HasMore, ShouldSerializeHasMore(), nameof(HasMore))
                .Property(ErrorCode, ShouldSerializeErrorCode(), nameof(ErrorCode));
        }
    }
}
