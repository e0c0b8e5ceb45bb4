/*
 * Response describing a broker's current balance state. It holds the commission limit and current
 * commission, the stop-out and notification balances, the notification emails and an optional
 * daily unrealized fee figure; all amounts are 64-bit USD values. Required fields are plain
 * auto-properties with no unset state, and only the fee figure uses a nullable backing field. Log
 * splits the fields between Property and SecureProperty, and only the fee passes its set flag.
 */
using Core.Protobuf.Common;
using ProtoBuf;
using System.Diagnostics;

namespace Core.Protobuf.JavaMirror.Messages
{
    [ProtoContract()]
    [DebuggerDisplay("BrokerName:{BrokerName};BrokerNotificationEmails:{BrokerNotificationEmails};CurrentCommissionUsd:{CurrentCommissionUsd};LimitCommissionUsd:{LimitCommissionUsd};NotificationBalanceUsd:{NotificationBalanceUsd};PayloadType:{PayloadType};StopOutBalanceUsd:{StopOutBalanceUsd};UnrealizedFeesDailyUsd:{UnrealizedFeesDailyUsd}")]
    public partial class ProtoCHManagerCurrentCollBalanceRes : IExtensible, ILoggableProtoObject, IHasPayloadType
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, Name = @"payloadType")]
        [global::System.ComponentModel.DefaultValue(ProtoCHPayloadType.CH_MANAGER_CURRENT_COLL_BALANCE_RES)]
        public ProtoCHPayloadType PayloadType
        {
            get => __pbn__PayloadType ?? ProtoCHPayloadType.CH_MANAGER_CURRENT_COLL_BALANCE_RES;
            set => __pbn__PayloadType = value;
        }

        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;
        private ProtoCHPayloadType? __pbn__PayloadType;

        [ProtoMember(2, Name = @"brokerName", IsRequired = true)]
        public string BrokerName { get; set; }

        [ProtoMember(3, Name = @"limitCommissionUsd", IsRequired = true)]
        public long LimitCommissionUsd { get; set; }

        [ProtoMember(4, Name = @"currentCommissionUsd", IsRequired = true)]
        public long CurrentCommissionUsd { get; set; }

        [ProtoMember(5, Name = @"stopOutBalanceUsd", IsRequired = true)]
        public long StopOutBalanceUsd { get; set; }

        [ProtoMember(6, Name = @"notificationBalanceUsd", IsRequired = true)]
        public long NotificationBalanceUsd { get; set; }

        /// <summary>
        /// Unlike the email field on the change request, this one is required and has no
        /// empty-string fallback, so a new instance reads null here until it is assigned.
        /// </summary>
        [ProtoMember(7, Name = @"brokerNotificationEmails", IsRequired = true)]
        public string BrokerNotificationEmails { get; set; }

        [ProtoMember(8, Name = @"unrealizedFeesDailyUsd", IsRequired = false)]
        public long UnrealizedFeesDailyUsd
        {
            // Reads 0 when absent. ShouldSerializeUnrealizedFeesDailyUsd tells a real 0 from a
            // missing field 8: a message without field 8 reads 0 with the flag false.
            get => __pbn__UnrealizedFeesDailyUsd ?? default;
            set => __pbn__UnrealizedFeesDailyUsd = value;
        }

        public bool ShouldSerializeUnrealizedFeesDailyUsd() => __pbn__UnrealizedFeesDailyUsd != null;
        public void ResetUnrealizedFeesDailyUsd() => __pbn__UnrealizedFeesDailyUsd = null;

        private long? __pbn__UnrealizedFeesDailyUsd;

        void ILoggableProtoObject.Log(IProtoLogBuilder builder)
        {
            // The emails and both balance thresholds go through SecureProperty, and the two
            // commission figures through Property. The calls run in alphabetical order, not
            // field-number order.
            builder
                .Property(BrokerName, nameof(BrokerName))
                .SecureProperty(BrokerNotificationEmails, nameof(BrokerNotificationEmails))
                .Property(CurrentCommissionUsd, nameof(CurrentCommissionUsd))
                .Property(LimitCommissionUsd, nameof(LimitCommissionUsd))
                .SecureProperty(NotificationBalanceUsd, nameof(NotificationBalanceUsd))
                .SecureProperty(StopOutBalanceUsd, nameof(StopOutBalanceUsd))
                .Property(UnrealizedFeesDailyUsd, ShouldSerializeUnrealizedFeesDailyUsd(), nameof(UnrealizedFeesDailyUsd));
        }

        uint IHasPayloadType.PayloadType => (uint)PayloadType;
    }
}
