/*
 * Describes a symbol as a protobuf-net message: six required identifying fields, optional stake
 * limits and display settings held in nullable backing fields, and a repeated list of
 * ProtoInterval entries. Each optional field pairs a ShouldSerialize method, which protobuf-net
 * consults before writing, with a Reset method that makes the field absent again. Log walks every
 * field in declaration order and passes presence flags for the optional ones.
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
    /// A tradable symbol. Stakes are in cents of the stake currency; the schedule lists its weekly
    /// trading intervals.
    /// </summary>
    [ProtoContract()]
    [DebuggerDisplay("BaseAssetId:{BaseAssetId};Digits:{Digits};MaxStake:{MaxStake};MinStake:{MinStake};Name:{Name};QuoteAssetId:{QuoteAssetId};StepStake:{StepStake};SymbolCategoryId:{SymbolCategoryId};SymbolId:{SymbolId}")]
    public class ProtoSymbol : IExtensible, ILoggableProtoObject
    {
        /// <summary>
        /// Keeps fields this contract does not declare, so a symbol passed on through this type
        /// loses none of them.
        /// </summary>
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// The six fields from here through Digits are IsRequired: protobuf-net writes them even at
        /// zero, and they have no presence methods.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"symbolId")]
        public long SymbolId { get; set; }

        /// <summary>
        /// Unlike Description, Name has no empty-string fallback, so it reads as null until it is
        /// set.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"name")]
        public string Name { get; set; }

        [ProtoMember(3, IsRequired = true, Name = @"baseAssetId")]
        public long BaseAssetId { get; set; }

        [ProtoMember(4, IsRequired = true, Name = @"quoteAssetId")]
        public long QuoteAssetId { get; set; }

        [ProtoMember(5, IsRequired = true, Name = @"symbolCategoryId")]
        public long SymbolCategoryId { get; set; }

        [ProtoMember(6, IsRequired = true, Name = @"digits")]
        public int Digits { get; set; }

        /// <summary>
        /// Stake limits read as 0 when unset. ShouldSerializeMinStake, ShouldSerializeMaxStake and
        /// ShouldSerializeStepStake are the way to tell an absent limit from a real 0.
        /// </summary>
        [ProtoMember(7, Name = @"minStake")]
        public long MinStake
        {
            get => __pbn__MinStake.GetValueOrDefault();
            set => __pbn__MinStake = value;
        }
        public bool ShouldSerializeMinStake() => __pbn__MinStake != null;
        public void ResetMinStake() => __pbn__MinStake = null;
        private long? __pbn__MinStake;

        [ProtoMember(8, Name = @"maxStake")]
        public long MaxStake
        {
            get => __pbn__MaxStake.GetValueOrDefault();
            set => __pbn__MaxStake = value;
        }
        public bool ShouldSerializeMaxStake() => __pbn__MaxStake != null;
        public void ResetMaxStake() => __pbn__MaxStake = null;
        private long? __pbn__MaxStake;

        [ProtoMember(9, Name = @"stepStake")]
        public long StepStake
        {
            get => __pbn__StepStake.GetValueOrDefault();
            set => __pbn__StepStake = value;
        }
        public bool ShouldSerializeStepStake() => __pbn__StepStake != null;
        public void ResetStepStake() => __pbn__StepStake = null;
        private long? __pbn__StepStake;

        /// <summary>
        /// Getter-only list: deserialization and callers add intervals to this instance instead of
        /// replacing it, and it starts empty rather than null.
        /// </summary>
        [ProtoMember(10, Name = @"schedule")]
        public List<ProtoInterval> Schedule { get; } = new List<ProtoInterval>();

        /// <summary>
        /// PipPosition reads as 0 when unset. Only an assigned value, including 0, is written.
        /// </summary>
        [ProtoMember(11, Name = @"pipPosition")]
        public int PipPosition
        {
            get => __pbn__PipPosition.GetValueOrDefault();
            set => __pbn__PipPosition = value;
        }
        public bool ShouldSerializePipPosition() => __pbn__PipPosition != null;
        public void ResetPipPosition() => __pbn__PipPosition = null;
        private int? __pbn__PipPosition;

        /// <summary>
        /// Units in one lot, in cents like the volumes.
        /// </summary>
        [ProtoMember(12, Name = @"lotSize")]
        public long LotSize
        {
            get => __pbn__LotSize.GetValueOrDefault();
            set => __pbn__LotSize = value;
        }
        /// <summary>
        /// An unset lot size reads as 0, so this flag tells an absent LotSize from a real 0.
        /// </summary>
        public bool ShouldSerializeLotSize() => __pbn__LotSize != null;
        public void ResetLotSize() => __pbn__LotSize = null;
        private long? __pbn__LotSize;

        /// <summary>
        /// Whether a stop loss on the symbol may be guaranteed.
        /// </summary>
        [ProtoMember(13, Name = @"guaranteedStopLoss")]
        public bool GuaranteedStopLoss
        {
            get => __pbn__GuaranteedStopLoss.GetValueOrDefault();
            set => __pbn__GuaranteedStopLoss = value;
        }
        /// <summary>
        /// An unset flag reads as false and is not written, so absent and false differ only through
        /// this method.
        /// </summary>
        public bool ShouldSerializeGuaranteedStopLoss() => __pbn__GuaranteedStopLoss != null;
        public void ResetGuaranteedStopLoss() => __pbn__GuaranteedStopLoss = null;
        private bool? __pbn__GuaranteedStopLoss;

        /// <summary>
        /// An empty string is the fallback, so readers never get null here. Assigning "" still
        /// marks the field present and writes it, while assigning null or calling ResetDescription
        /// leaves it out of the output.
        /// </summary>
        [ProtoMember(14, Name = @"description")]
        [DefaultValue("")]
        public string Description
        {
            get => __pbn__Description ?? "";
            set => __pbn__Description = value;
        }
        public bool ShouldSerializeDescription() => __pbn__Description != null;
        public void ResetDescription() => __pbn__Description = null;
        private string __pbn__Description;

        /// <summary>
        /// Required fields are passed without a presence flag because they are always written.
        /// Optional fields pass their ShouldSerialize result.
        /// </summary>
        public void Log(IProtoLogBuilder builder)
        {
            builder.Property(SymbolId, nameof(SymbolId))
                .Property(Name, nameof(Name))
                .Property(BaseAssetId, nameof(BaseAssetId))
                .Property(QuoteAssetId, nameof(QuoteAssetId))
                .Property(SymbolCategoryId, nameof(SymbolCategoryId))
                .Property(Digits, nameof(Digits))
                .Property(MinStake, ShouldSerializeMinStake(), nameof(MinStake))
                .Property(MaxStake, ShouldSerializeMaxStake(), nameof(MaxStake))
                .Property(StepStake, ShouldSerializeStepStake(), nameof(StepStake))
                .ListProperty(Schedule, nameof(Schedule))
                .Property(PipPosition, ShouldSerializePipPosition(), nameof(PipPosition))
                .Property(LotSize, ShouldSerializeLotSize(), nameof(LotSize))
                .Property(GuaranteedStopLoss, ShouldSerializeGuaranteedStopLoss(), nameof(GuaranteedStopLoss))
                .Property(Description, ShouldSerializeDescription(), nameof(Description));
        }
    }
}
