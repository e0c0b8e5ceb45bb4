/*
 * Economic calendar entry carried inside other messages, so it has no payload type. The first four
 * fields are required and stored as plain properties. The rest are optional, each with a nullable
 * backing field plus ShouldSerialize and Reset methods that protobuf-net consults before writing.
 * Actual, Forecast and Previous are held as strings, so no numeric parsing happens here. Log walks
 * every field in tag order and hands the builder the presence of each optional one.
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
    /// An economic calendar entry. Times are Unix milliseconds.
    /// </summary>
    [ProtoContract()]
    [DebuggerDisplay("Actual:{Actual};CountryCode:{CountryCode};Currency:{Currency};Forecast:{Forecast};Importance:{Importance};NewsId:{NewsId};Previous:{Previous};Timestamp:{Timestamp};Title:{Title};Type:{Type}")]
    public class ProtoCIDNews : IExtensible, ILoggableProtoObject
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, IsRequired = true, Name = @"newsId")]
        public long NewsId { get; set; }

        /// <summary>
        /// Required, so the enum value is written even when it equals the type's default.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"type")]
        public ProtoCIDNewsType Type { get; set; }

        /// <summary>
        /// Title is a plain property, so unlike the optional strings below, its getter can return
        /// null.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name = @"title")]
        public string Title { get; set; }

        [ProtoMember(4, IsRequired = true, Name = @"timestamp")]
        public long Timestamp { get; set; }

        [ProtoMember(5, Name = @"countryCode")]
        [DefaultValue("")]
        public string CountryCode
        {
            // An unset CountryCode or Currency reads as an empty string.
            // ShouldSerializeCountryCode is what separates a field that was not sent from one
            // explicitly sent as empty.
            get => __pbn__CountryCode ?? "";
            set => __pbn__CountryCode = value;
        }
        public bool ShouldSerializeCountryCode() => __pbn__CountryCode != null;
        public void ResetCountryCode() => __pbn__CountryCode = null;
        private string __pbn__CountryCode;

        [ProtoMember(6, Name = @"currency")]
        [DefaultValue("")]
        public string Currency
        {
            get => __pbn__Currency ?? "";
            set => __pbn__Currency = value;
        }
        public bool ShouldSerializeCurrency() => __pbn__Currency != null;
        public void ResetCurrency() => __pbn__Currency = null;
        private string __pbn__Currency;

        [ProtoMember(7, Name = @"importance")]
        public int Importance
        {
            // An absent Importance reads as 0. For example, a decoded entry with no field 7 gives
            // Importance 0 and ShouldSerializeImportance false, whereas one sent with 0 gives 0
            // and true.
            get => __pbn__Importance.GetValueOrDefault();
            set => __pbn__Importance = value;
        }
        public bool ShouldSerializeImportance() => __pbn__Importance != null;
        public void ResetImportance() => __pbn__Importance = null;
        private int? __pbn__Importance;

        [ProtoMember(8, Name = @"actual")]
        [DefaultValue("")]
        public string Actual
        {
            // Actual is kept as text, so whatever string arrives is passed through unchanged
            // rather than converted to a number.
            get => __pbn__Actual ?? "";
            set => __pbn__Actual = value;
        }
        public bool ShouldSerializeActual() => __pbn__Actual != null;
        public void ResetActual() => __pbn__Actual = null;
        private string __pbn__Actual;

        [ProtoMember(9, Name = @"forecast")]
        [DefaultValue("")]
        public string Forecast
        {
            get => __pbn__Forecast ?? "";
            set => __pbn__Forecast = value;
        }
        public bool ShouldSerializeForecast() => __pbn__Forecast != null;
        public void ResetForecast() => __pbn__Forecast = null;
        private string __pbn__Forecast;

        [ProtoMember(10, Name = @"previous")]
        [DefaultValue("")]
        public string Previous
        {
            get => __pbn__Previous ?? "";
            set => __pbn__Previous = value;
        }
        public bool ShouldSerializePrevious() => __pbn__Previous != null;
        public void ResetPrevious() => __pbn__Previous = null;
        private string __pbn__Previous;

        public void Log(IProtoLogBuilder builder)
        {
            // Required fields go in without a presence flag. Timestamp goes through
            // TimestampProperty, so it can be rendered as a time rather than as a raw number.
            builder.Property(NewsId, nameof(NewsId))
                .Property(Type, nameof(Type))
                .Property(Title, nameof(Title))
                .TimestampProperty(Timestamp, nameof(Timestamp))
                .Property(CountryCode, ShouldSerializeCountryCode(), nameof(CountryCode))
                .Property(Currency, ShouldSerializeCurrency(), nameof(Currency))
                .Property(Importance, ShouldSerializeImportance(), nameof(Importance))
                .Property(Actual, ShouldSerializeActual(), nameof(Actual))
                .Property(Forecast, ShouldSerializeForecast(), nameof(Forecast))
                .Property(Previous, ShouldSerializePrevious(), nameof(Previous));
        }
    }
}
