/*
 * Carries a spot-quote subscription request: the payload type code, a packed list of symbol ids
 * and an optional stale-quote filtering flag. PayloadType defaults to the request's own code and
 * is exposed as a uint through IHasPayloadType. Log writes the id list, then the flag together
 * with its presence.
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
    [DebuggerDisplay("EnableStaleQuotesFiltering:{EnableStaleQuotesFiltering}")]
    public class ProtoSubscribeSpotQuotesReq : IExtensible, IHasPayloadType, ILoggableProtoObject
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, Name = @"payloadType")]
        [DefaultValue(ProtoCSPayloadType.PROTO_SUBSCRIBE_SPOT_QUOTES_REQ)]
        public ProtoCSPayloadType PayloadType
        {
            get => __pbn__PayloadType ?? ProtoCSPayloadType.PROTO_SUBSCRIBE_SPOT_QUOTES_REQ;
            set => __pbn__PayloadType = value;
        }
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;
        private ProtoCSPayloadType? __pbn__PayloadType;

        /// <summary>
        /// Ids go out as one packed block. A new instance holds the shared empty array, and
        /// assigning a new array replaces it.
        /// </summary>
        [ProtoMember(2, Name = @"symbolId", IsPacked = true)]
        public long[] SymbolId { get; set; } = System.Array.Empty<long>();

        [ProtoMember(3, Name = @"enableStaleQuotesFiltering")]
        public bool EnableStaleQuotesFiltering
        {
            get => __pbn__EnableStaleQuotesFiltering.GetValueOrDefault();
            set => __pbn__EnableStaleQuotesFiltering = value;
        }
        /// <summary>
        /// Tells an unset flag from an explicit false: both read as false, but only an assigned
        /// value is written. ResetEnableStaleQuotesFiltering makes the flag absent again.
        /// </summary>
        public bool ShouldSerializeEnableStaleQuotesFiltering() => __pbn__EnableStaleQuotesFiltering != null;
        public void ResetEnableStaleQuotesFiltering() => __pbn__EnableStaleQuotesFiltering = null;
        private bool? __pbn__EnableStaleQuotesFiltering;

        uint IHasPayloadType.PayloadType => (uint)PayloadType;

        public void Log(IProtoLogBuilder builder)
        {
            // The flag's presence is passed beside its value, so the builder receives whether
            // filtering was set at all and not just its defaulted false.
            builder.ListProperty(SymbolId, nameof(SymbolId))
                .Property(EnableStaleQuotesFiltering, ShouldSerializeEnableStaleQuotesFiltering(), nameof(EnableStaleQuotesFiltering));
        }
    }
}
