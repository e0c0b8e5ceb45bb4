/*
 * Holds one signal record as a protobuf-net contract and reports its fields to a log builder. Id,
 * Directional, Term and Symbol are plain required members. Every other field keeps a nullable
 * backing value, so its getter can hand out a default while a paired ShouldSerialize method tells
 * protobuf-net whether the field was set, and a Reset method clears it. Log walks the same fields
 * in field-number order, passing each optional value with its presence flag. Unknown fields read
 * from the wire are kept in the extension store.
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
    /// A trading signal for one symbol: direction, term, levels (absent when not given) and a chart
    /// as base64 text.
    /// </summary>
    [ProtoContract()]
    [DebuggerDisplay("ConfirmationLevel:{ConfirmationLevel};Date:{Date};Description:{Description};DescriptionUpdate:{DescriptionUpdate};Directional:{Directional};Entry:{Entry};Format:{Format};Id:{Id};IdOriginal:{IdOriginal};Image:{Image};Pivot:{Pivot};Rating:{Rating};Resist:{Resist};Resist2:{Resist2};Resist3:{Resist3};Support:{Support};Support2:{Support2};Support3:{Support3};Symbol:{Symbol};Target:{Target};TargetAlt:{TargetAlt};TargetMax:{TargetMax};TargetMin:{TargetMin};Term:{Term};Title:{Title}")]
    public class ProtoCIDBbsp : IExtensible, ILoggableProtoObject
    {
        /// <summary>
        /// Storage for fields this contract does not declare; protobuf-net fills it while reading,
        /// so unknown fields survive a read-then-write round trip.
        /// </summary>
        private IExtension __pbn__extensionData;
        /// <summary>
        /// Extensible.GetExtensionObject creates the store on first use only when createIfMissing
        /// is true, so a message with no unknown fields can leave it null.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// Required field 1 has no nullable backing or ShouldSerialize pair, and IsRequired makes
        /// protobuf-net write it every time, including a value of 0.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"id")]
        public long Id { get; set; }

        /// <summary>
        /// The getter returns 0 while unset, so use ShouldSerializeIdOriginal rather than the value
        /// to tell an absent original id from an explicit 0.
        /// </summary>
        [ProtoMember(2, Name = @"idOriginal")]
        public long IdOriginal
        {
            get => __pbn__IdOriginal.GetValueOrDefault();
            set => __pbn__IdOriginal = value;
        }
        /// <summary>
        /// protobuf-net calls this before writing field 2; it becomes true as soon as the setter
        /// has run, even when 0 was assigned.
        /// </summary>
        public bool ShouldSerializeIdOriginal() => __pbn__IdOriginal != null;
        /// <summary>
        /// Setting the backing value to null makes the getter fall back to 0 and drops field 2 from
        /// the next serialization.
        /// </summary>
        public void ResetIdOriginal() => __pbn__IdOriginal = null;
        private long? __pbn__IdOriginal;

        /// <summary>
        /// The getter maps null to an empty string, so an unset title and an explicitly empty one
        /// read the same and differ only in ShouldSerializeTitle.
        /// </summary>
        [ProtoMember(3, Name = @"title")]
        [DefaultValue("")]
        public string Title
        {
            get => __pbn__Title ?? "";
            // Assigning null goes straight to the backing field, which then counts as unset rather
            // than as an empty string.
            set => __pbn__Title = value;
        }
        public bool ShouldSerializeTitle() => __pbn__Title != null;
        public void ResetTitle() => __pbn__Title = null;
        private string __pbn__Title;

        /// <summary>
        /// Kept as free text; this class neither parses nor checks the date.
        /// </summary>
        [ProtoMember(4, Name = @"date")]
        [DefaultValue("")]
        public string Date
        {
            get => __pbn__Date ?? "";
            set => __pbn__Date = value;
        }
        public bool ShouldSerializeDate() => __pbn__Date != null;
        public void ResetDate() => __pbn__Date = null;
        private string __pbn__Date;

        [ProtoMember(5, Name = @"description")]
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
        /// Required enum field with no presence tracking: a fresh instance carries the enum's
        /// default value until one is assigned, and that value is still written.
        /// </summary>
        [ProtoMember(6, IsRequired = true, Name = @"directional")]
        public ProtoCIDBbspDirectional Directional { get; set; }

        [ProtoMember(7, IsRequired = true, Name = @"term")]
        public ProtoCIDAnalyticalDataTargetTerm Term { get; set; }

        /// <summary>
        /// One to three stars: "*", "**" or "***".
        /// </summary>
        [ProtoMember(8, Name = @"rating")]
        [DefaultValue("")]
        public string Rating
        {
            // Unset yields an empty string, which is none of the star forms listed above, so check
            // ShouldSerializeRating before reading a rating.
            get => __pbn__Rating ?? "";
            set => __pbn__Rating = value;
        }
        public bool ShouldSerializeRating() => __pbn__Rating != null;
        public void ResetRating() => __pbn__Rating = null;
        private string __pbn__Rating;

        /// <summary>
        /// Optional double that reads 0 while unset, like the other numeric levels below.
        /// </summary>
        [ProtoMember(9, Name = @"confirmationLevel")]
        public double ConfirmationLevel
        {
            get => __pbn__ConfirmationLevel.GetValueOrDefault();
            set => __pbn__ConfirmationLevel = value;
        }
        public bool ShouldSerializeConfirmationLevel() => __pbn__ConfirmationLevel != null;
        public void ResetConfirmationLevel() => __pbn__ConfirmationLevel = null;
        private double? __pbn__ConfirmationLevel;

        /// <summary>
        /// Worked example of the pattern the doubles through field 22 share: a new instance reads
        /// Target as 0 with ShouldSerializeTarget false; after Target = 0 it still reads 0, but the
        /// flag is true and field 10 is written; ResetTarget returns it to the first state.
        /// </summary>
        [ProtoMember(10, Name = @"target")]
        public double Target
        {
            get => __pbn__Target.GetValueOrDefault();
            set => __pbn__Target = value;
        }
        public bool ShouldSerializeTarget() => __pbn__Target != null;
        public void ResetTarget() => __pbn__Target = null;
        private double? __pbn__Target;

        [ProtoMember(11, Name = @"targetAlt")]
        public double TargetAlt
        {
            get => __pbn__TargetAlt.GetValueOrDefault();
            set => __pbn__TargetAlt = value;
        }
        public bool ShouldSerializeTargetAlt() => __pbn__TargetAlt != null;
        public void ResetTargetAlt() => __pbn__TargetAlt = null;
        private double? __pbn__TargetAlt;

        [ProtoMember(12, Name = @"targetMin")]
        public double TargetMin
        {
            get => __pbn__TargetMin.GetValueOrDefault();
            set => __pbn__TargetMin = value;
        }
        public bool ShouldSerializeTargetMin() => __pbn__TargetMin != null;
        public void ResetTargetMin() => __pbn__TargetMin = null;
        private double? __pbn__TargetMin;

        [ProtoMember(13, Name = @"targetMax")]
        public double TargetMax
        {
            get => __pbn__TargetMax.GetValueOrDefault();
            set => __pbn__TargetMax = value;
        }
        public bool ShouldSerializeTargetMax() => __pbn__TargetMax != null;
        public void ResetTargetMax() => __pbn__TargetMax = null;
        private double? __pbn__TargetMax;

        /// <summary>
        /// Required string with no null-to-empty mapping, unlike the optional strings, so it reads
        /// null until assigned.
        /// </summary>
        [ProtoMember(14, IsRequired = true, Name = @"symbol")]
        public string Symbol { get; set; }

        /// <summary>
        /// Resist, Resist2, Resist3 and the three Support fields use fields 15 to 20 with the same
        /// nullable pattern, and each is tracked on its own, so Resist3 can be present while
        /// Resist2 is absent.
        /// </summary>
        [ProtoMember(15, Name = @"resist")]
        public double Resist
        {
            get => __pbn__Resist.GetValueOrDefault();
            set => __pbn__Resist = value;
        }
        public bool ShouldSerializeResist() => __pbn__Resist != null;
        public void ResetResist() => __pbn__Resist = null;
        private double? __pbn__Resist;

        [ProtoMember(16, Name = @"resist2")]
        public double Resist2
        {
            get => __pbn__Resist2.GetValueOrDefault();
            set => __pbn__Resist2 = value;
        }
        public bool ShouldSerializeResist2() => __pbn__Resist2 != null;
        public void ResetResist2() => __pbn__Resist2 = null;
        private double? __pbn__Resist2;

        [ProtoMember(17, Name = @"resist3")]
        public double Resist3
        {
            get => __pbn__Resist3.GetValueOrDefault();
            set => __pbn__Resist3 = value;
        }
        public bool ShouldSerializeResist3() => __pbn__Resist3 != null;
        public void ResetResist3() => __pbn__Resist3 = null;
        private double? __pbn__Resist3;

        [ProtoMember(18, Name = @"support")]
        public double Support
        {
            get => __pbn__Support.GetValueOrDefault();
            set => __pbn__Support = value;
        }
        public bool ShouldSerializeSupport() => __pbn__Support != null;
        public void ResetSupport() => __pbn__Support = null;
        private double? __pbn__Support;

        [ProtoMember(19, Name = @"support2")]
        public double Support2
        {
            get => __pbn__Support2.GetValueOrDefault();
            set => __pbn__Support2 = value;
        }
        public bool ShouldSerializeSupport2() => __pbn__Support2 != null;
        public void ResetSupport2() => __pbn__Support2 = null;
        private double? __pbn__Support2;

        [ProtoMember(20, Name = @"support3")]
        public double Support3
        {
            get => __pbn__Support3.GetValueOrDefault();
            set => __pbn__Support3 = value;
        }
        public bool ShouldSerializeSupport3() => __pbn__Support3 != null;
        public void ResetSupport3() => __pbn__Support3 = null;
        private double? __pbn__Support3;

        [ProtoMember(21, Name = @"pivot")]
        public double Pivot
        {
            get => __pbn__Pivot.GetValueOrDefault();
            set => __pbn__Pivot = value;
        }
        public bool ShouldSerializePivot() => __pbn__Pivot != null;
        public void ResetPivot() => __pbn__Pivot = null;
        private double? __pbn__Pivot;

        [ProtoMember(22, Name = @"entry")]
        public double Entry
        {
            get => __pbn__Entry.GetValueOrDefault();
            set => __pbn__Entry = value;
        }
        public bool ShouldSerializeEntry() => __pbn__Entry != null;
        public void ResetEntry() => __pbn__Entry = null;
        private double? __pbn__Entry;

        /// <summary>
        /// The text is stored exactly as given; nothing here decodes or checks it, and an unset
        /// image reads as an empty string.
        /// </summary>
        [ProtoMember(23, Name = @"image")]
        [DefaultValue("")]
        public string Image
        {
            get => __pbn__Image ?? "";
            set => __pbn__Image = value;
        }
        public bool ShouldSerializeImage() => __pbn__Image != null;
        public void ResetImage() => __pbn__Image = null;
        private string __pbn__Image;

        /// <summary>
        /// The unset fallback in the getter is ProtoCIDBbspImageFormat.Image, the same value named
        /// in DefaultValue, so the two must change together; a message read without field 24
        /// reports Image with ShouldSerializeFormat false.
        /// </summary>
        [ProtoMember(24, Name = @"format")]
        [DefaultValue(ProtoCIDBbspImageFormat.Image)]
        public ProtoCIDBbspImageFormat Format
        {
            get => __pbn__Format ?? ProtoCIDBbspImageFormat.Image;
            set => __pbn__Format = value;
        }
        public bool ShouldSerializeFormat() => __pbn__Format != null;
        public void ResetFormat() => __pbn__Format = null;
        private ProtoCIDBbspImageFormat? __pbn__Format;

        /// <summary>
        /// Field 25 is independent of Description, field 5; each has its own presence flag and
        /// Reset method.
        /// </summary>
        [ProtoMember(25, Name = @"descriptionUpdate")]
        [DefaultValue("")]
        public string DescriptionUpdate
        {
            get => __pbn__DescriptionUpdate ?? "";
            set => __pbn__DescriptionUpdate = value;
        }
        public bool ShouldSerializeDescriptionUpdate() => __pbn__DescriptionUpdate != null;
        public void ResetDescriptionUpdate() => __pbn__DescriptionUpdate = null;
        private string __pbn__DescriptionUpdate;

        /// <summary>
        /// Sends every field to the builder in field-number order: required fields go without a
        /// flag and optional ones with their ShouldSerialize result, so the builder gets presence
        /// alongside each defaulted value.
        /// </summary>
        public void Log(IProtoLogBuilder builder)
        {
            // When a field is added, add a matching Property call here and extend the
            // DebuggerDisplay string, since neither is derived from the ProtoMember attributes.
            builder.Property(Id, nameof(Id))
                .Property(IdOriginal, ShouldSerializeIdOriginal(), nameof(IdOriginal))
                .Property(Title, ShouldSerializeTitle(), nameof(Title))
                .Property(Date, ShouldSerializeDate(), nameof(Date))
                .Property(Description, ShouldSerializeDescription(), nameof(Description))
                .Property(Directional, nameof(Directional))
                .Property(Term, nameof(Term))
                .Property(Rating, ShouldSerializeRating(), nameof(Rating))
                .Property(ConfirmationLevel, ShouldSerializeConfirmationLevel(), nameof(ConfirmationLevel))
                .Property(Target, ShouldSerializeTarget(), nameof(Target))
                .Property(TargetAlt, ShouldSerializeTargetAlt(), nameof(TargetAlt))
                .Property(TargetMin, ShouldSerializeTargetMin(), nameof(TargetMin))
                .Property(TargetMax, ShouldSerializeTargetMax(), nameof(TargetMax))
                .Property(Symbol, nameof(Symbol))
                .Property(Resist, ShouldSerializeResist(), nameof(Resist))
                .Property(Resist2, ShouldSerializeResist2(), nameof(Resist2))
                .Property(Resist3, ShouldSerializeResist3(), nameof(Resist3))
                .Property(Support, ShouldSerializeSupport(), nameof(Support))
                .Property(Support2, ShouldSerializeSupport2(), nameof(Support2))
                .Property(Support3, ShouldSerializeSupport3(), nameof(Support3))
                .Property(Pivot, ShouldSerializePivot(), nameof(Pivot))
                .Property(Entry, ShouldSerializeEntry(), nameof(Entry))
                .Property(Image, ShouldSerializeImage(), nameof(Image))
                .Property(Format, ShouldSerializeFormat(), nameof(Format))
                .Property(DescriptionUpdate, ShouldSerializeDescriptionUpdate(), nameof(DescriptionUpdate));
        }
    }
}
