/*
 * Defines a protobuf-net request message with a required strategy provider id and an optional from
 * and to date. Each optional scalar sits in a nullable field with a ShouldSerialize and Reset
 * pair, so only values that were set reach the wire. The getters return 0, or this request's
 * payload constant, when a field is unset. Log is an explicit interface member and writes the
 * dates through plain Property, each with its set flag. The fields match those of
 * ProtoJMProviderStatisticsReq.
 */
using System.ComponentModel;
using System.Diagnostics;
using Core.Protobuf.Common;
using ProtoBuf;

#nullable enable

namespace Core.Protobuf.JavaMirror.Messages
{
    [DebuggerDisplay(
        "FromDate:{" + nameof(FromDate) +
        "};PayloadType:{" + nameof(PayloadType) +
        "};StrategyProviderId:{" + nameof(StrategyProviderId) +
        "};ToDate:{" + nameof(ToDate) + "}")]
    [ProtoContract]
    public class ProtoJMStrategyProviderStatisticsReq : IExtensible, ILoggableProtoObject, IHasPayloadType
    {
        private IExtension? __pbn__extensionData;
        private ProtoCHPayloadType? __pbn__PayloadType;
        private long? __pbn__FromDate;
        private long? __pbn__ToDate;

        [DefaultValue(ProtoCHPayloadType.JM_STRATEGY_PROVIDER_STATISTICS_REQ)]
        [ProtoMember(1, Name = "payloadType")]
        public ProtoCHPayloadType PayloadType
        {
            get => __pbn__PayloadType ?? ProtoCHPayloadType.JM_STRATEGY_PROVIDER_STATISTICS_REQ;
            set => __pbn__PayloadType = value;
        }

        /// <summary>
        /// Required, so it is written even when 0. It has no set flag, unlike the date fields.
        /// </summary>
        [ProtoMember(2, Name = "strategyProviderId", IsRequired = true)]
        public long StrategyProviderId { get; set; }

        [ProtoMember(3, Name = "fromDate")]
        public long FromDate
        {
            // Reads 0 when unset. ResetFromDate restores that state and drops field 3 from output.
            get => __pbn__FromDate ?? 0;
            set => __pbn__FromDate = value;
        }

        [ProtoMember(4, Name = "toDate")]
        public long ToDate
        {
            // Reads 0 when unset. Use ShouldSerializeToDate, not a 0 check, to learn whether an
            // upper bound was given.
            get => __pbn__ToDate ?? 0;
            set => __pbn__ToDate = value;
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }

        public bool ShouldSerializePayloadType() => __pbn__PayloadType.HasValue;

        public void ResetPayloadType() => __pbn__PayloadType = null;

        public bool ShouldSerializeFromDate() => __pbn__FromDate.HasValue;

        public void ResetFromDate() => __pbn__FromDate = null;

        public bool ShouldSerializeToDate() => __pbn__ToDate.HasValue;

        public void ResetToDate() => __pbn__ToDate = null;

        void ILoggableProtoObject.Log(IProtoLogBuilder builder)
        {
            // The fields are written in alphabetical order rather than tag order, and the dates
            // use Property instead of TimestampProperty.
            builder
                .Property(FromDate, ShouldSerializeFromDate(), "FromDate")
                .Property(StrategyProviderId, "StrategyProviderId")
                .Property(ToDate, ShouldSerializeToDate(), "ToDate");
        }

        uint IHasPayloadType.PayloadType => (uint)PayloadType;
    }
}
