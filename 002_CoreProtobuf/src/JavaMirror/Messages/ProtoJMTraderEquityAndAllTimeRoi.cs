/*
 * Carries a trader's login, plant id, all-time TW ROI and money digits, all marked required, plus
 * an optional equity in field 4. Equity keeps a nullable backing field, so it is written only once
 * assigned. Logging passes that presence flag along with the value.
 */
namespace Core.Protobuf.JavaMirror.Messages
{
    using System.Diagnostics;

    using global::ProtoBuf;

    using Core.Protobuf.Common;

    [ProtoContract()]
    [DebuggerDisplay("Equity:{Equity};MoneyDigits:{MoneyDigits};PlantId:{PlantId};TraderAllTimeTWRoi:{TraderAllTimeTWRoi};TraderLogin:{TraderLogin}")]
    public class ProtoJMTraderEquityAndAllTimeRoi : IExtensible, ILoggableProtoObject
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, IsRequired = true, Name = "traderLogin")]
        public long TraderLogin { get; set; }

        [ProtoMember(2, IsRequired = true, Name = "plantId")]
        public string PlantId { get; set; }

        [ProtoMember(3, IsRequired = true, Name = "traderAllTimeTWRoi")]
        public long TraderAllTimeTWRoi { get; set; }

        /// <summary>
        /// A fresh instance reads 0 here and ShouldSerializeEquity is false. After Equity = 0 the
        /// getter still returns 0, but the flag turns true and the field is sent.
        /// </summary>
        private long? __pbn__Equity;
        [ProtoMember(4, Name = "equity", IsRequired = false)]
        public long Equity
        {
            get => __pbn__Equity ?? default(long);
            set => __pbn__Equity = value;
        }
        public bool ShouldSerializeEquity() => __pbn__Equity != null;
        public void ResetEquity() => __pbn__Equity = null;

        /// <summary>
        /// The type is unsigned, so the value can never be negative. Because the field is required,
        /// its value is written even when it is 0.
        /// </summary>
        [ProtoMember(5, IsRequired = true, Name = "moneyDigits")]
        public uint MoneyDigits { get; set; }

        void ILoggableProtoObject.Log(IProtoLogBuilder builder)
        {
            builder
               .Property(Equity, ShouldSerializeEquity(), nameof(Equity))
               .Property(MoneyDigits, nameof(MoneyDigits))
               .Property(PlantId, nameof(PlantId))
               .Property(TraderAllTimeTWRoi, nameof(TraderAllTimeTWRoi))
               .Property(TraderLogin, nameof(TraderLogin))
                ;
        }
    }
}
