/*
 * Response carrying a broker's balance report: the broker name, the time range and four mirroring
 * statistics blocks, split into own and other providers and followers. Every data field is
 * required and held in a plain auto-property, so only the payload type has set-tracking and a
 * ShouldSerialize pair. Log writes the fields in name order and uses TimestampProperty for the two
 * bounds.
 */
using Core.Protobuf.Common;
using ProtoBuf;
using System.ComponentModel;
using System.Diagnostics;

namespace Core.Protobuf.JavaMirror.Messages
{
    [ProtoContract()]
    [DebuggerDisplay("BrokerName:{BrokerName};FromTimestamp:{FromTimestamp};OtherFollowersStats:{OtherFollowersStats};OtherProvidersStats:{OtherProvidersStats};OwnFollowersStats:{OwnFollowersStats};OwnProvidersStats:{OwnProvidersStats};PayloadType:{PayloadType};ToTimestamp:{ToTimestamp}")]
    public partial class ProtoCHManagerCollBalanceReportRes : IExtensible, ILoggableProtoObject, IHasPayloadType
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, Name = @"payloadType")]
        [DefaultValue(ProtoCHPayloadType.CH_MANAGER_COLL_BALANCE_REPORT_RES)]
        public ProtoCHPayloadType PayloadType
        {
            get => __pbn__PayloadType ?? ProtoCHPayloadType.CH_MANAGER_COLL_BALANCE_REPORT_RES;
            set => __pbn__PayloadType = value;
        }

        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;
        private ProtoCHPayloadType? __pbn__PayloadType;

        [ProtoMember(2, Name = @"brokerName", IsRequired = true)]
        public string BrokerName { get; set; }

        /// <summary>
        /// Required, with no nullable backing field, so a bound that is never assigned is written
        /// as 0 rather than left out.
        /// </summary>
        [ProtoMember(3, Name = @"fromTimestamp", IsRequired = true)]
        public long FromTimestamp { get; set; }

        [ProtoMember(4, Name = @"toTimestamp", IsRequired = true)]
        public long ToTimestamp { get; set; }

        /// <summary>
        /// These four statistics blocks start null on a new instance. Nothing in this class creates
        /// them, so the sender has to fill each one.
        /// </summary>
        [ProtoMember(5, Name = @"ownProvidersStats", IsRequired = true)]
        public ProtoCHManagerMirroringStats OwnProvidersStats { get; set; }

        [ProtoMember(6, Name = @"ownFollowersStats", IsRequired = true)]
        public ProtoCHManagerMirroringStats OwnFollowersStats { get; set; }

        [ProtoMember(7, Name = @"otherProvidersStats", IsRequired = true)]
        public ProtoCHManagerMirroringStats OtherProvidersStats { get; set; }

        [ProtoMember(8, Name = @"otherFollowersStats", IsRequired = true)]
        public ProtoCHManagerMirroringStats OtherFollowersStats { get; set; }

        void ILoggableProtoObject.Log(IProtoLogBuilder builder)
        {
            // Unlike in the request, no set flags are passed here, since these timestamps have no
            // unset state.
            builder
                .Property(BrokerName, nameof(BrokerName))
                .TimestampProperty(FromTimestamp, nameof(FromTimestamp))
                .Property(OtherFollowersStats, nameof(OtherFollowersStats))
                .Property(OtherProvidersStats, nameof(OtherProvidersStats))
                .Property(OwnFollowersStats, nameof(OwnFollowersStats))
                .Property(OwnProvidersStats, nameof(OwnProvidersStats))
                .TimestampProperty(ToTimestamp, nameof(ToTimestamp));
        }
        uint IHasPayloadType.PayloadType => (uint) PayloadType;
    }
}
