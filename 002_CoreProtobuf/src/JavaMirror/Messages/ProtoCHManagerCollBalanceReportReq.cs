/*
 * Requests a broker's balance report over a time range, with a required broker name and optional
 * from and to timestamps. Each timestamp is held in a nullable long, so a 0 read back may be an
 * explicit 0 or no value at all. ShouldSerializeFromTimestamp and ShouldSerializeToTimestamp tell
 * these apart and also decide whether fields 3 and 4 are written. Log passes the same flags beside
 * the values.
 */
using Core.Protobuf.Common;
using ProtoBuf;
using System.ComponentModel;
using System.Diagnostics;

namespace Core.Protobuf.JavaMirror.Messages
{
    [ProtoContract()]
    [DebuggerDisplay("BrokerName:{BrokerName};FromTimestamp:{FromTimestamp};PayloadType:{PayloadType};ToTimestamp:{ToTimestamp}")]
    public partial class ProtoCHManagerCollBalanceReportReq : IExtensible, ILoggableProtoObject, IHasPayloadType
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, Name = @"payloadType")]
        [DefaultValue(ProtoCHPayloadType.CH_MANAGER_COLL_BALANCE_REPORT_REQ)]
        public ProtoCHPayloadType PayloadType
        {
            get => __pbn__PayloadType ?? ProtoCHPayloadType.CH_MANAGER_COLL_BALANCE_REPORT_REQ;
            set => __pbn__PayloadType = value;
        }

        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;
        private ProtoCHPayloadType? __pbn__PayloadType;

        [ProtoMember(2, Name = @"brokerName", IsRequired = true)]
        public string BrokerName { get; set; }

        [ProtoMember(3, Name = @"fromTimestamp", IsRequired = false)]
        public long FromTimestamp
        {
            // Example: a new instance reads 0 and ShouldSerializeFromTimestamp is false. After
            // FromTimestamp = 0 it still reads 0, but the flag is true and field 3 is encoded.
            // ResetFromTimestamp undoes this.
            get => __pbn__FromTimestamp ?? default;
            set => __pbn__FromTimestamp = value;
        }
        public bool ShouldSerializeFromTimestamp() => __pbn__FromTimestamp != null;
        public void ResetFromTimestamp() => __pbn__FromTimestamp = null;

        private long? __pbn__FromTimestamp;

        [ProtoMember(4, Name = @"toTimestamp", IsRequired = false)]
        public long ToTimestamp
        {
            // Follows the same rules as FromTimestamp and is tracked independently of it; nothing
            // here checks that from comes before to.
            get => __pbn__ToTimestamp ?? default;
            set => __pbn__ToTimestamp = value;
        }
        public bool ShouldSerializeToTimestamp() => __pbn__ToTimestamp != null;
        public void ResetToTimestamp() => __pbn__ToTimestamp = null;

        private long? __pbn__ToTimestamp;

        void ILoggableProtoObject.Log(IProtoLogBuilder builder)
        {
            builder
                .Property(BrokerName, nameof(BrokerName))
                .TimestampProperty(FromTimestamp, ShouldSerializeFromTimestamp(), nameof(FromTimestamp))
                .TimestampProperty(ToTimestamp, ShouldSerializeToTimestamp(), nameof(ToTimestamp));
        }

        uint IHasPayloadType.PayloadType => (uint) PayloadType;
    }
}
