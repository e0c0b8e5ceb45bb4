/*
 * Holds the short form of a symbol for symbol lists. Only SymbolId and SymbolName are required;
 * the other nine fields keep nullable backing fields, so protobuf-net writes each one only when
 * set, through its ShouldSerialize method. Each getter supplies a default for an absent field: 0
 * for numbers, an empty string for text, and true for Enabled. The Reset methods return a field to
 * absent. Log writes the two required fields plainly and passes every optional one with its
 * presence flag.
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
    /// The short form of a symbol that symbol lists carry.
    /// </summary>
    [ProtoContract()]
    [DebuggerDisplay("BaseAssetId:{BaseAssetId};Description:{Description};Enabled:{Enabled};IsInPopularMarkets:{IsInPopularMarkets};QuoteAssetId:{QuoteAssetId};SortingNumber:{SortingNumber};SymbolCategoryId:{SymbolCategoryId};SymbolId:{SymbolId};SymbolName:{SymbolName};Tags:{Tags};UnifiedId:{UnifiedId}")]
    public class ProtoLightSymbol : IExtensible, ILoggableProtoObject
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// Fields 1 and 2 are required, so they are written even when 0 or empty.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"symbolId")]
        public long SymbolId { get; set; }

        [ProtoMember(2, IsRequired = true, Name = @"symbolName")]
        public string SymbolName { get; set; }

        [ProtoMember(3, Name = @"enabled")]
        [DefaultValue(true)]
        public bool Enabled
        {
            // An absent field 3 reads as enabled, matching DefaultValue(true). For example, a
            // message with no field 3 gives Enabled true, while setting false stores the value,
            // makes ShouldSerializeEnabled true and writes the false.
            get => __pbn__Enabled ?? true;
            set => __pbn__Enabled = value;
        }
        public bool ShouldSerializeEnabled() => __pbn__Enabled != null;
        public void ResetEnabled() => __pbn__Enabled = null;
        private bool? __pbn__Enabled;

        [ProtoMember(4, Name = @"baseAssetId")]
        public long BaseAssetId
        {
            // An absent field reads 0, and a set value can also be 0, so
            // ShouldSerializeBaseAssetId is the test for presence.
            get => __pbn__BaseAssetId.GetValueOrDefault();
            set => __pbn__BaseAssetId = value;
        }
        public bool ShouldSerializeBaseAssetId() => __pbn__BaseAssetId != null;
        public void ResetBaseAssetId() => __pbn__BaseAssetId = null;
        private long? __pbn__BaseAssetId;

        [ProtoMember(5, Name = @"quoteAssetId")]
        public long QuoteAssetId
        {
            // Follows the same pattern as BaseAssetId: reads 0 when field 5 is absent.
            get => __pbn__QuoteAssetId.GetValueOrDefault();
            set => __pbn__QuoteAssetId = value;
        }
        public bool ShouldSerializeQuoteAssetId() => __pbn__QuoteAssetId != null;
        public void ResetQuoteAssetId() => __pbn__QuoteAssetId = null;
        private long? __pbn__QuoteAssetId;

        [ProtoMember(6, Name = @"symbolCategoryId")]
        public long SymbolCategoryId
        {
            // Follows the same pattern, for field 6.
            get => __pbn__SymbolCategoryId.GetValueOrDefault();
            set => __pbn__SymbolCategoryId = value;
        }
        public bool ShouldSerializeSymbolCategoryId() => __pbn__SymbolCategoryId != null;
        public void ResetSymbolCategoryId() => __pbn__SymbolCategoryId = null;
        private long? __pbn__SymbolCategoryId;

        [ProtoMember(7, Name = @"description")]
        [DefaultValue("")]
        public string Description
        {
            // An absent field reads as an empty string. Assigning null clears the backing field,
            // so the getter returns "" and field 7 is no longer written, while assigning "" marks
            // the field present.
            get => __pbn__Description ?? "";
            set => __pbn__Description = value;
        }
        public bool ShouldSerializeDescription() => __pbn__Description != null;
        public void ResetDescription() => __pbn__Description = null;
        private string __pbn__Description;

        [ProtoMember(8, Name = @"sortingNumber")]
        public double SortingNumber
        {
            // Reads 0.0 when field 8 is absent; ShouldSerializeSortingNumber tells a set 0.0 apart
            // from that case.
            get => __pbn__SortingNumber.GetValueOrDefault();
            set => __pbn__SortingNumber = value;
        }
        public bool ShouldSerializeSortingNumber() => __pbn__SortingNumber != null;
        public void ResetSortingNumber() => __pbn__SortingNumber = null;
        private double? __pbn__SortingNumber;

        [ProtoMember(9, Name = @"tags")]
        [DefaultValue("")]
        public string Tags
        {
            // Works like Description: assigning null makes the field absent and the getter return
            // "", while a set "" is still written.
            get => __pbn__Tags ?? "";
            set => __pbn__Tags = value;
        }
        public bool ShouldSerializeTags() => __pbn__Tags != null;
        public void ResetTags() => __pbn__Tags = null;
        private string __pbn__Tags;

        [ProtoMember(10, Name = @"unifiedId")]
        public int UnifiedId
        {
            // Unlike the long ids above, this is an int; an absent field reads 0.
            get => __pbn__UnifiedId.GetValueOrDefault();
            set => __pbn__UnifiedId = value;
        }
        public bool ShouldSerializeUnifiedId() => __pbn__UnifiedId != null;
        public void ResetUnifiedId() => __pbn__UnifiedId = null;
        private int? __pbn__UnifiedId;

        [ProtoMember(11, Name = @"isInPopularMarkets")]
        public bool IsInPopularMarkets
        {
            // An absent field reads false, unlike Enabled, whose absent value is true.
            get => __pbn__IsInPopularMarkets.GetValueOrDefault();
            set => __pbn__IsInPopularMarkets = value;
        }
        public bool ShouldSerializeIsInPopularMarkets() => __pbn__IsInPopularMarkets != null;
        public void ResetIsInPopularMarkets() => __pbn__IsInPopularMarkets = null;
        private bool? __pbn__IsInPopularMarkets;

        public void Log(IProtoLogBuilder builder)
        {
            builder.Property(SymbolId, nameof(SymbolId))
                .Property(SymbolName, nameof(SymbolName))
                .Property(Enabled, ShouldSerializeEnabled(), nameof(Enabled))
                .Property(BaseAssetId, ShouldSerializeBaseAssetId(), nameof(BaseAssetId))
                .Property(QuoteAssetId, ShouldSerializeQuoteAssetId(), nameof(QuoteAssetId))
                .Property(SymbolCategoryId, ShouldSerializeSymbolCategoryId(), nameof(SymbolCategoryId))
                .Property(Description, ShouldSerializeDescription(), nameof(Description))
                .Property(SortingNumber, ShouldSerializeSortingNumber(), nameof(SortingNumber))
                .Property(Tags, ShouldSerializeTags(), nameof(Tags))
                .Property(UnifiedId, ShouldSerializeUnifiedId(), nameof(UnifiedId))
                .Property(IsInPopularMarkets, ShouldSerializeIsInPopularMarkets(), nameof(IsInPopularMarkets));
        }
    }
}
