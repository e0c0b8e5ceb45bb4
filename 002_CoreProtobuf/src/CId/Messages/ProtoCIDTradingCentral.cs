/*
 * Defines one analysis record for a symbol, serialized with protobuf-net: a pivot, three
 * resistance levels, three support levels and optional text. It has no payload type of its own.
 * The ten symbol, time, term and level members are required and always written. Title, Summary and
 * Image are optional strings that read as empty when unset, and Paragraph is a repeated list.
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
    /// A Trading Central analysis of one symbol: levels, pivot and the story text. Timestamp is in
    /// milliseconds.
    /// </summary>
    [ProtoContract()]
    [DebuggerDisplay("Image:{Image};Pivot:{Pivot};Resistance1:{Resistance1};Resistance2:{Resistance2};Resistance3:{Resistance3};Summary:{Summary};Support1:{Support1};Support2:{Support2};Support3:{Support3};Symbol:{Symbol};Term:{Term};Timestamp:{Timestamp};Title:{Title}")]
    public class ProtoCIDTradingCentral : IExtensible, ILoggableProtoObject
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, IsRequired = true, Name = @"symbol")]
        public string Symbol { get; set; }

        /// <summary>
        /// Logged through TimestampProperty rather than Property, unlike the other numeric members.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"timestamp")]
        public long Timestamp { get; set; }

        [ProtoMember(3, IsRequired = true, Name = @"term")]
        public ProtoCIDAnalyticalDataTargetTerm Term { get; set; }

        /// <summary>
        /// Required doubles such as this one are written even at 0.0, so a receiver cannot tell a
        /// level that was never assigned from a real zero.
        /// </summary>
        [ProtoMember(4, IsRequired = true, Name = @"pivot")]
        public double Pivot { get; set; }

        [ProtoMember(5, IsRequired = true, Name = @"resistance1")]
        public double Resistance1 { get; set; }

        [ProtoMember(6, IsRequired = true, Name = @"resistance2")]
        public double Resistance2 { get; set; }

        [ProtoMember(7, IsRequired = true, Name = @"resistance3")]
        public double Resistance3 { get; set; }

        [ProtoMember(8, IsRequired = true, Name = @"support1")]
        public double Support1 { get; set; }

        [ProtoMember(9, IsRequired = true, Name = @"support2")]
        public double Support2 { get; set; }

        [ProtoMember(10, IsRequired = true, Name = @"support3")]
        public double Support3 { get; set; }

        [ProtoMember(11, Name = @"title")]
        [DefaultValue("")]
        public string Title
        {
            // An unset Title reads as "", but ShouldSerializeTitle tells the cases apart. Title =
            // "" makes it true, and field 11 is written empty. Title = null or ResetTitle makes it
            // false, and field 11 is left out.
            get => __pbn__Title ?? "";
            set => __pbn__Title = value;
        }
        public bool ShouldSerializeTitle() => __pbn__Title != null;
        public void ResetTitle() => __pbn__Title = null;
        private string __pbn__Title;

        [ProtoMember(12, Name = @"summary")]
        [DefaultValue("")]
        public string Summary
        {
            get => __pbn__Summary ?? "";
            set => __pbn__Summary = value;
        }
        public bool ShouldSerializeSummary() => __pbn__Summary != null;
        public void ResetSummary() => __pbn__Summary = null;
        private string __pbn__Summary;

        /// <summary>
        /// Get-only and created with the instance, so it is never null. protobuf-net appends each
        /// incoming paragraph entry to it in wire order, and an empty list writes nothing.
        /// </summary>
        [ProtoMember(13, Name = @"paragraph")]
        public List<string> Paragraph { get; } = new List<string>();

        [ProtoMember(14, Name = @"image")]
        [DefaultValue("")]
        public string Image
        {
            get => __pbn__Image ?? "";
            set => __pbn__Image = value;
        }
        /// <summary>
        /// Image follows the same rule as Title: field 14 is written only when Image was assigned a
        /// non-null value.
        /// </summary>
        public bool ShouldSerializeImage() => __pbn__Image != null;
        public void ResetImage() => __pbn__Image = null;
        private string __pbn__Image;

        public void Log(IProtoLogBuilder builder)
        {
            // Required members go through the two-argument calls, optional strings through the
            // overload that takes their ShouldSerialize flag, and Paragraph through ListProperty.
            // The fields are visited in field-number order.
            builder.Property(Symbol, nameof(Symbol))
                .TimestampProperty(Timestamp, nameof(Timestamp))
                .Property(Term, nameof(Term))
                .Property(Pivot, nameof(Pivot))
                .Property(Resistance1, nameof(Resistance1))
                .Property(Resistance2, nameof(Resistance2))
                .Property(Resistance3, nameof(Resistance3))
                .Property(Support1, nameof(Support1))
                .Property(Support2, nameof(Support2))
                .Property(Support3, nameof(Support3))
                .Property(Title, ShouldSerializeTitle(), nameof(Title))
                .Property(Summary, ShouldSerializeSummary(), nameof(Summary))
                .ListProperty(Paragraph, nameof(Paragraph))
                .Property(Image, ShouldSerializeImage(), nameof(Image));
        }
    }
}
