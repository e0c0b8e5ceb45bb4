/*
 * Describes one symbol of a conversion chain by its required Id and optional BaseAssetId and
 * QuoteAssetId. Each optional id sits behind a nullable value, so an unset asset id reads as 0 yet
 * stays off the wire.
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
    /// One symbol of a conversion chain between two assets.
    /// </summary>
    [ProtoContract()]
    [DebuggerDisplay("BaseAssetId:{BaseAssetId};Id:{Id};QuoteAssetId:{QuoteAssetId}")]
    public class ProtoConversionSymbol : IExtensible, ILoggableProtoObject
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, IsRequired = true, Name = @"id")]
        public long Id { get; set; }

        /// <summary>
        /// Nothing here checks that BaseAssetId and QuoteAssetId differ, or keeps an unset one from
        /// being taken as asset 0. ShouldSerializeBaseAssetId and ShouldSerializeQuoteAssetId tell
        /// set from unset.
        /// </summary>
        [ProtoMember(2, Name = @"baseAssetId")]
        public long BaseAssetId
        {
            get => __pbn__BaseAssetId.GetValueOrDefault();
            set => __pbn__BaseAssetId = value;
        }
        public bool ShouldSerializeBaseAssetId() => __pbn__BaseAssetId != null;
        public void ResetBaseAssetId() => __pbn__BaseAssetId = null;
        private long? __pbn__BaseAssetId;

        [ProtoMember(3, Name = @"quoteAssetId")]
        public long QuoteAssetId
        {
            get => __pbn__QuoteAssetId.GetValueOrDefault();
            set => __pbn__QuoteAssetId = value;
        }
        public bool ShouldSerializeQuoteAssetId() => __pbn__QuoteAssetId != null;
        public void ResetQuoteAssetId() => __pbn__QuoteAssetId = null;
        private long? __pbn__QuoteAssetId;

        public void Log(IProtoLogBuilder builder)
        {
            // Id goes without a flag because it is required. The two asset ids go with their
            // presence flags.
            builder.Property(Id, nameof(Id))
                .Property(BaseAssetId, ShouldSerializeBaseAssetId(), nameof(BaseAssetId))
                .Property(QuoteAssetId, ShouldSerializeQuoteAssetId(), nameof(QuoteAssetId));
        }
    }
}
