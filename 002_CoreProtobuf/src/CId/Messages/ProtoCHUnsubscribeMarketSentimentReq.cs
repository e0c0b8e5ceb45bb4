/*
 * Describes a protobuf-net message naming one symbol in a required field, with a payload type tag
 * that defaults to this request type; only the symbol is logged.
 */
using Core.Protobuf.Common;
using Core.Protobuf.Server.Interfaces;
using ProtoBuf;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;

namespace Core.Protobuf.CId.Messages
{
    /// <summary>
    /// Ends a market sentiment subscription.
    /// </summary>
    [ProtoContract()]
    [DebuggerDisplay("SymbolName:{SymbolName}")]
    public class ProtoCHUnsubscribeMarketSentimentReq : IExtensible, IHasPayloadType, ILoggableProtoObject
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, Name = @"payloadType")]
        [DefaultValue(ProtoCHPayloadType.CH_UNSUBSCRIBE_MARKET_SENTIMENT_REQ)]
        public ProtoCHPayloadType PayloadType
        {
            get => __pbn__PayloadType ?? ProtoCHPayloadType.CH_UNSUBSCRIBE_MARKET_SENTIMENT_REQ;
            set => __pbn__PayloadType = value;
        }
        /// <summary>
        /// Field 1 is emitted only after an explicit set; otherwise the receiver's getter supplies
        /// the type.
        /// </summary>
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;
        private ProtoCHPayloadType? __pbn__PayloadType;

        /// <summary>
        /// Required field 2 is always written by protobuf-net; the auto-property has no fallback,
        /// so it is null until set.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"symbolName")]
        public string SymbolName { get; set; }

        uint IHasPayloadType.PayloadType => (uint)PayloadType;

        public void Log(IProtoLogBuilder builder)
        {
            // Logs just the symbol, matching the subscribe message's log output.
            builder.Property(SymbolName, nameof(SymbolName));
        }
    }
}
