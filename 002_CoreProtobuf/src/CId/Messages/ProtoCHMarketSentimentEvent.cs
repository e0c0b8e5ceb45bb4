/*
 * An event that reports the buy sentiment for one symbol, with the symbol name and a double value
 * as required fields. IHasPayloadType gives the event's code as a uint, and Log writes both fields
 * through the shared builder.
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
    /// The share of traders buying a symbol, from 0 to 1.
    /// </summary>
    [ProtoContract()]
    [DebuggerDisplay("BuySentiment:{BuySentiment};SymbolName:{SymbolName}")]
    public class ProtoCHMarketSentimentEvent : IExtensible, IHasPayloadType, ILoggableProtoObject
    {
        /// <summary>
        /// Unrecognized fields from the wire are kept here for the next write.
        /// </summary>
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, Name = @"payloadType")]
        [DefaultValue(ProtoCHPayloadType.CH_MARKET_SENTIMENT_EVENT)]
        public ProtoCHPayloadType PayloadType
        {
            // CH_MARKET_SENTIMENT_EVENT is returned while the field is unset, and field 1 is then
            // left out of the output.
            get => __pbn__PayloadType ?? ProtoCHPayloadType.CH_MARKET_SENTIMENT_EVENT;
            set => __pbn__PayloadType = value;
        }
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;
        private ProtoCHPayloadType? __pbn__PayloadType;

        [ProtoMember(2, IsRequired = true, Name = @"symbolName")]
        public string SymbolName { get; set; }

        /// <summary>
        /// Required, so it is written even when the value is 0.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name = @"buySentiment")]
        public double BuySentiment { get; set; }

        uint IHasPayloadType.PayloadType => (uint)PayloadType;

        /// <summary>
        /// Both fields are required, so they are logged without presence flags.
        /// </summary>
        public void Log(IProtoLogBuilder builder)
        {
            builder.Property(SymbolName, nameof(SymbolName))
                .Property(BuySentiment, nameof(BuySentiment));
        }
    }
}
