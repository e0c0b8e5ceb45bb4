/*
 * Defines a protobuf-net request message for statistics about one strategy provider over an
 * optional date range. The id is required. The two dates are nullable underneath, read as 0 when
 * unset, and are written only when set. Log is a public method, not an explicit interface member.
 * It writes the id and passes both dates to TimestampProperty with their set flags.
 */
using System.ComponentModel;
using Core.Protobuf.Common;
using ProtoBuf;

#nullable enable

namespace Core.Protobuf.JavaMirror.Messages
{
    [ProtoContract]
    public class ProtoJMProviderStatisticsReq : IExtensible, IHasPayloadType, ILoggableProtoObject
    {
        private IExtension? __pbn__extensionData;
        private ProtoCHPayloadType? __pbn__PayloadType;
        /// <summary>
        /// Nullable, so a date left unset is not written and ShouldSerializeFromDate returns false.
        /// </summary>
        private long? __pbn__FromDate;
        private long? __pbn__ToDate;

        [DefaultValue(ProtoCHPayloadType.JM_PROVIDER_STATISTICS_REQ)]
        [ProtoMember(1, Name = "payloadType")]
        public ProtoCHPayloadType PayloadType
        {
            get => __pbn__PayloadType ?? ProtoCHPayloadType.JM_PROVIDER_STATISTICS_REQ;
            set => __pbn__PayloadType = value;
        }

        [ProtoMember(2, Name = "strategyProviderId", IsRequired = true)]
        public long StrategyProviderId { get; set; }

        [ProtoMember(3, Name = "fromDate")]
        public long FromDate
        {
            // Returns 0 when no date was given; check ShouldSerializeFromDate to tell that from an
            // explicit 0.
            get => __pbn__FromDate ?? 0;
            set => __pbn__FromDate = value;
        }

        [ProtoMember(4, Name = "toDate")]
        public long ToDate
        {
            get => __pbn__ToDate ?? 0;
            set => __pbn__ToDate = value;
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }

        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;

        public void ResetPayloadType() => __pbn__PayloadType = null;

        public bool ShouldSerializeFromDate() => __pbn__FromDate != null;

        public void ResetFromDate() => __pbn__FromDate = null;

        /// <summary>
        /// Same role as ShouldSerializeFromDate, written with HasValue instead of a null
        /// comparison.
        /// </summary>
        public bool ShouldSerializeToDate() => __pbn__ToDate.HasValue;

        public void ResetToDate() => __pbn__ToDate = null;

        uint IHasPayloadType.PayloadType => (uint)PayloadType;

        /// <summary>
        /// Public, so this class can be logged without casting to ILoggableProtoObject.
        /// </summary>
        public void Log(IProtoLogBuilder protoLogger)
        {
            // Dates go through TimestampProperty with their set flags, and the id goes through
            // plain Property.
            protoLogger
                .Property(StrategyProviderId, "StrategyProviderId")
                .TimestampProperty(FromDate, ShouldSerializeFromDate(), "FromDate")
                .TimestampProperty(ToDate, ShouldSerializeToDate(), "ToDate");
        }
    }
}
