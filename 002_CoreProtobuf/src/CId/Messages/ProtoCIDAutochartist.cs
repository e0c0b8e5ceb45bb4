/*
 * Describes one chart-pattern result as 26 optional protobuf fields, numbered in the order they
 * are declared, and can write them to a log builder. Every field follows one scheme: a nullable
 * private backing field records whether it was set, and the public getter returns 0 or an empty
 * string when nothing was set. ShouldSerializeX tells protobuf-net whether to write the field, and
 * ResetX clears it. Log reads the getters together with those presence checks. The class has no
 * payload type and does not implement IHasPayloadType.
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
    /// A chart pattern found by Autochartist. PatternEndTime is in seconds since 1970;
    /// Target3..Target16 are Fibonacci targets.
    /// </summary>
    [ProtoContract()]
    [DebuggerDisplay("Breakout:{Breakout};Clarity:{Clarity};Direction:{Direction};Initialtrend:{Initialtrend};Interval:{Interval};Length:{Length};Pattern:{Pattern};PatternEndTime:{PatternEndTime};Predictionpricefrom:{Predictionpricefrom};Price:{Price};Pricesymmetry:{Pricesymmetry};Quality:{Quality};Symbol:{Symbol};Target10:{Target10};Target12:{Target12};Target16:{Target16};Target3:{Target3};Target5:{Target5};Target6:{Target6};Target7:{Target7};Timesymmetry:{Timesymmetry};Trend:{Trend};Type:{Type};Uniformity:{Uniformity};Url:{Url};VolumeIncrease:{VolumeIncrease}")]
    public class ProtoCIDAutochartist : IExtensible, ILoggableProtoObject
    {
        /// <summary>
        /// Keeps fields received on the wire that are not among the 26 declared ones, so they are
        /// written again if this record is re-serialized.
        /// </summary>
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// Tag numbers such as 1 here are the wire contract. Renaming a property is harmless, but
        /// renumbering or reusing a tag breaks decoding of data written with the old number.
        /// </summary>
        [ProtoMember(1, Name = @"interval")]
        public int Interval
        {
            // GetValueOrDefault turns an absent value into 0, so this getter alone cannot tell an
            // explicit 0 from an unset field. Use ShouldSerializeInterval for that.
            get => __pbn__Interval.GetValueOrDefault();
            set => __pbn__Interval = value;
        }
        /// <summary>
        /// Example: a new instance reads Interval as 0 and this returns false. After Interval = 0
        /// it still reads 0, but this returns true and field 1 is written as 0. ResetInterval
        /// restores the first state.
        /// </summary>
        public bool ShouldSerializeInterval() => __pbn__Interval != null;
        /// <summary>
        /// Nulling the backing field is the only way to make Interval absent again, because the int
        /// setter always stores a value.
        /// </summary>
        public void ResetInterval() => __pbn__Interval = null;
        private int? __pbn__Interval;

        /// <summary>
        /// Type is an enum; when it is unset, the getter yields the enum's zero value.
        /// </summary>
        [ProtoMember(2, Name = @"type")]
        public ProtoCIDAutochartistType Type
        {
            get => __pbn__Type.GetValueOrDefault();
            set => __pbn__Type = value;
        }
        public bool ShouldSerializeType() => __pbn__Type != null;
        public void ResetType() => __pbn__Type = null;
        private ProtoCIDAutochartistType? __pbn__Type;

        /// <summary>
        /// Strings mark absence with null instead of a nullable wrapper. The getter maps null to
        /// "", and DefaultValue("") states the same fallback to protobuf-net.
        /// </summary>
        [ProtoMember(3, Name = @"symbol")]
        [DefaultValue("")]
        public string Symbol
        {
            // The ?? keeps the getter from ever returning null, so callers need no null check even
            // on freshly decoded data.
            get => __pbn__Symbol ?? "";
            set => __pbn__Symbol = value;
        }
        /// <summary>
        /// Assigning "" makes this true, so an empty string is written explicitly. Assigning null
        /// sets the property back to absent, just like ResetSymbol.
        /// </summary>
        public bool ShouldSerializeSymbol() => __pbn__Symbol != null;
        public void ResetSymbol() => __pbn__Symbol = null;
        /// <summary>
        /// Null here means the symbol was never set or was reset; the public getter hides this by
        /// returning "".
        /// </summary>
        private string __pbn__Symbol;

        /// <summary>
        /// Uses the same string scheme as Symbol: an unset value reads as "", and the field is
        /// present when the backing field is non-null.
        /// </summary>
        [ProtoMember(4, Name = @"url")]
        [DefaultValue("")]
        public string Url
        {
            get => __pbn__Url ?? "";
            set => __pbn__Url = value;
        }
        public bool ShouldSerializeUrl() => __pbn__Url != null;
        public void ResetUrl() => __pbn__Url = null;
        private string __pbn__Url;

        /// <summary>
        /// Stored as a 64-bit long. Like the other numbers, it reads 0 when unset, so check
        /// ShouldSerializePatternEndTime before treating 0 as a real time.
        /// </summary>
        [ProtoMember(5, Name = @"patternEndTime")]
        public long PatternEndTime
        {
            get => __pbn__PatternEndTime.GetValueOrDefault();
            set => __pbn__PatternEndTime = value;
        }
        public bool ShouldSerializePatternEndTime() => __pbn__PatternEndTime != null;
        public void ResetPatternEndTime() => __pbn__PatternEndTime = null;
        private long? __pbn__PatternEndTime;

        /// <summary>
        /// Direction, Length and the other int fields below share Interval's scheme. No range is
        /// checked here; any int is accepted and sent as is.
        /// </summary>
        [ProtoMember(6, Name = @"direction")]
        public int Direction
        {
            get => __pbn__Direction.GetValueOrDefault();
            set => __pbn__Direction = value;
        }
        public bool ShouldSerializeDirection() => __pbn__Direction != null;
        public void ResetDirection() => __pbn__Direction = null;
        private int? __pbn__Direction;

        [ProtoMember(7, Name = @"length")]
        public int Length
        {
            get => __pbn__Length.GetValueOrDefault();
            set => __pbn__Length = value;
        }
        public bool ShouldSerializeLength() => __pbn__Length != null;
        public void ResetLength() => __pbn__Length = null;
        private int? __pbn__Length;

        /// <summary>
        /// Doubles follow the same nullable pattern. The setter stores any value, including NaN or
        /// infinity, without validation.
        /// </summary>
        [ProtoMember(8, Name = @"volumeIncrease")]
        public double VolumeIncrease
        {
            // An unset VolumeIncrease reads as 0.0, which looks the same as a measured 0.0 unless
            // you check ShouldSerializeVolumeIncrease.
            get => __pbn__VolumeIncrease.GetValueOrDefault();
            set => __pbn__VolumeIncrease = value;
        }
        public bool ShouldSerializeVolumeIncrease() => __pbn__VolumeIncrease != null;
        public void ResetVolumeIncrease() => __pbn__VolumeIncrease = null;
        private double? __pbn__VolumeIncrease;

        [ProtoMember(9, Name = @"predictionpricefrom")]
        public double Predictionpricefrom
        {
            get => __pbn__Predictionpricefrom.GetValueOrDefault();
            set => __pbn__Predictionpricefrom = value;
        }
        public bool ShouldSerializePredictionpricefrom() => __pbn__Predictionpricefrom != null;
        public void ResetPredictionpricefrom() => __pbn__Predictionpricefrom = null;
        private double? __pbn__Predictionpricefrom;

        /// <summary>
        /// Pattern and Trend are free strings that use the Symbol scheme: absent values read as ""
        /// and are not written.
        /// </summary>
        [ProtoMember(10, Name = @"pattern")]
        [DefaultValue("")]
        public string Pattern
        {
            get => __pbn__Pattern ?? "";
            set => __pbn__Pattern = value;
        }
        public bool ShouldSerializePattern() => __pbn__Pattern != null;
        public void ResetPattern() => __pbn__Pattern = null;
        private string __pbn__Pattern;

        [ProtoMember(11, Name = @"trend")]
        [DefaultValue("")]
        public string Trend
        {
            get => __pbn__Trend ?? "";
            set => __pbn__Trend = value;
        }
        public bool ShouldSerializeTrend() => __pbn__Trend != null;
        public void ResetTrend() => __pbn__Trend = null;
        private string __pbn__Trend;

        /// <summary>
        /// Unlike Trend, Initialtrend is an int, so the two trend fields differ in type and
        /// default: 0 here, "" there.
        /// </summary>
        [ProtoMember(12, Name = @"initialtrend")]
        public int Initialtrend
        {
            get => __pbn__Initialtrend.GetValueOrDefault();
            set => __pbn__Initialtrend = value;
        }
        public bool ShouldSerializeInitialtrend() => __pbn__Initialtrend != null;
        public void ResetInitialtrend() => __pbn__Initialtrend = null;
        private int? __pbn__Initialtrend;

        [ProtoMember(13, Name = @"uniformity")]
        public int Uniformity
        {
            get => __pbn__Uniformity.GetValueOrDefault();
            set => __pbn__Uniformity = value;
        }
        public bool ShouldSerializeUniformity() => __pbn__Uniformity != null;
        public void ResetUniformity() => __pbn__Uniformity = null;
        private int? __pbn__Uniformity;

        [ProtoMember(14, Name = @"breakout")]
        public int Breakout
        {
            get => __pbn__Breakout.GetValueOrDefault();
            set => __pbn__Breakout = value;
        }
        public bool ShouldSerializeBreakout() => __pbn__Breakout != null;
        public void ResetBreakout() => __pbn__Breakout = null;
        private int? __pbn__Breakout;

        [ProtoMember(15, Name = @"quality")]
        public int Quality
        {
            get => __pbn__Quality.GetValueOrDefault();
            set => __pbn__Quality = value;
        }
        public bool ShouldSerializeQuality() => __pbn__Quality != null;
        public void ResetQuality() => __pbn__Quality = null;
        private int? __pbn__Quality;

        [ProtoMember(16, Name = @"clarity")]
        public int Clarity
        {
            get => __pbn__Clarity.GetValueOrDefault();
            set => __pbn__Clarity = value;
        }
        public bool ShouldSerializeClarity() => __pbn__Clarity != null;
        public void ResetClarity() => __pbn__Clarity = null;
        private int? __pbn__Clarity;

        /// <summary>
        /// Price, Timesymmetry and Pricesymmetry are doubles with the usual presence flag; one that
        /// was never set reads as 0.0.
        /// </summary>
        [ProtoMember(17, Name = @"price")]
        public double Price
        {
            get => __pbn__Price.GetValueOrDefault();
            set => __pbn__Price = value;
        }
        public bool ShouldSerializePrice() => __pbn__Price != null;
        public void ResetPrice() => __pbn__Price = null;
        private double? __pbn__Price;

        [ProtoMember(18, Name = @"timesymmetry")]
        public double Timesymmetry
        {
            get => __pbn__Timesymmetry.GetValueOrDefault();
            set => __pbn__Timesymmetry = value;
        }
        public bool ShouldSerializeTimesymmetry() => __pbn__Timesymmetry != null;
        public void ResetTimesymmetry() => __pbn__Timesymmetry = null;
        private double? __pbn__Timesymmetry;

        [ProtoMember(19, Name = @"pricesymmetry")]
        public double Pricesymmetry
        {
            get => __pbn__Pricesymmetry.GetValueOrDefault();
            set => __pbn__Pricesymmetry = value;
        }
        public bool ShouldSerializePricesymmetry() => __pbn__Pricesymmetry != null;
        public void ResetPricesymmetry() => __pbn__Pricesymmetry = null;
        private double? __pbn__Pricesymmetry;

        /// <summary>
        /// The target fields take tags 20 through 26 in order, while the numbers in their names
        /// skip values. The tag, not the name, identifies each field on the wire.
        /// </summary>
        [ProtoMember(20, Name = @"target3")]
        public double Target3
        {
            get => __pbn__Target3.GetValueOrDefault();
            set => __pbn__Target3 = value;
        }
        public bool ShouldSerializeTarget3() => __pbn__Target3 != null;
        public void ResetTarget3() => __pbn__Target3 = null;
        private double? __pbn__Target3;

        [ProtoMember(21, Name = @"target5")]
        public double Target5
        {
            get => __pbn__Target5.GetValueOrDefault();
            set => __pbn__Target5 = value;
        }
        public bool ShouldSerializeTarget5() => __pbn__Target5 != null;
        public void ResetTarget5() => __pbn__Target5 = null;
        private double? __pbn__Target5;

        [ProtoMember(22, Name = @"target6")]
        public double Target6
        {
            get => __pbn__Target6.GetValueOrDefault();
            set => __pbn__Target6 = value;
        }
        public bool ShouldSerializeTarget6() => __pbn__Target6 != null;
        public void ResetTarget6() => __pbn__Target6 = null;
        private double? __pbn__Target6;

        [ProtoMember(23, Name = @"target7")]
        public double Target7
        {
            get => __pbn__Target7.GetValueOrDefault();
            set => __pbn__Target7 = value;
        }
        public bool ShouldSerializeTarget7() => __pbn__Target7 != null;
        public void ResetTarget7() => __pbn__Target7 = null;
        private double? __pbn__Target7;

        [ProtoMember(24, Name = @"target10")]
        public double Target10
        {
            get => __pbn__Target10.GetValueOrDefault();
            set => __pbn__Target10 = value;
        }
        public bool ShouldSerializeTarget10() => __pbn__Target10 != null;
        public void ResetTarget10() => __pbn__Target10 = null;
        private double? __pbn__Target10;

        [ProtoMember(25, Name = @"target12")]
        public double Target12
        {
            get => __pbn__Target12.GetValueOrDefault();
            set => __pbn__Target12 = value;
        }
        public bool ShouldSerializeTarget12() => __pbn__Target12 != null;
        public void ResetTarget12() => __pbn__Target12 = null;
        private double? __pbn__Target12;

        [ProtoMember(26, Name = @"target16")]
        public double Target16
        {
            get => __pbn__Target16.GetValueOrDefault();
            set => __pbn__Target16 = value;
        }
        public bool ShouldSerializeTarget16() => __pbn__Target16 != null;
        public void ResetTarget16() => __pbn__Target16 = null;
        private double? __pbn__Target16;

        /// <summary>
        /// Sends every field to the builder in tag order, through one chain of calls.
        /// </summary>
        public void Log(IProtoLogBuilder builder)
        {
            // Each call passes the ShouldSerialize result beside the value, because the getters
            // alone report 0 or "" for both set and unset fields. Type is the one field passed
            // with only its value and name, so its presence is not given to the builder.
            builder.Property(Interval, ShouldSerializeInterval(), nameof(Interval))
                .Property(Type, nameof(Type))
                .Property(Symbol, ShouldSerializeSymbol(), nameof(Symbol))
                .Property(Url, ShouldSerializeUrl(), nameof(Url))
                .Property(PatternEndTime, ShouldSerializePatternEndTime(), nameof(PatternEndTime))
                .Property(Direction, ShouldSerializeDirection(), nameof(Direction))
                .Property(Length, ShouldSerializeLength(), nameof(Length))
                .Property(VolumeIncrease, ShouldSerializeVolumeIncrease(), nameof(VolumeIncrease))
                .Property(Predictionpricefrom, ShouldSerializePredictionpricefrom(), nameof(Predictionpricefrom))
                .Property(Pattern, ShouldSerializePattern(), nameof(Pattern))
                .Property(Trend, ShouldSerializeTrend(), nameof(Trend))
                .Property(Initialtrend, ShouldSerializeInitialtrend(), nameof(Initialtrend))
                .Property(Uniformity, ShouldSerializeUniformity(), nameof(Uniformity))
                .Property(Breakout, ShouldSerializeBreakout(), nameof(Breakout))
                .Property(Quality, ShouldSerializeQuality(), nameof(Quality))
                .Property(Clarity, ShouldSerializeClarity(), nameof(Clarity))
                .Property(Price, ShouldSerializePrice(), nameof(Price))
                .Property(Timesymmetry, ShouldSerializeTimesymmetry(), nameof(Timesymmetry))
                .Property(Pricesymmetry, ShouldSerializePricesymmetry(), nameof(Pricesymmetry))
                .Property(Target3, ShouldSerializeTarget3(), nameof(Target3))
                .Property(Target5, ShouldSerializeTarget5(), nameof(Target5))
                .Property(Target6, ShouldSerializeTarget6(), nameof(Target6))
                .Property(Target7, ShouldSerializeTarget7(), nameof(Target7))
                .Property(Target10, ShouldSerializeTarget10(), nameof(Target10))
                .Property(Target12, ShouldSerializeTarget12(), nameof(Target12))
                .Property(Target16, ShouldSerializeTarget16(), nameof(Target16));
        }
    }
}
