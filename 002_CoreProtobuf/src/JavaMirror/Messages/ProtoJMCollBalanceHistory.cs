/*
 * Records balance amounts at a point in time: a required timestamp in field 1 and four optional
 * long amounts in fields 2 to 5. Each optional amount keeps a nullable backing field, reads as 0
 * when unset and is written only once assigned, so an absent amount stays distinct from an
 * explicit 0. Logging sends each amount with its presence flag and formats the timestamp through
 * TimestampProperty.
 */
namespace Core.Protobuf.JavaMirror.Messages
{
    using System.Diagnostics;

    using global::ProtoBuf;

    using Core.Protobuf.Common;

    [ProtoContract]
    [DebuggerDisplay("BrokerCollateralDeposit:{BrokerCollateralDeposit};FollowerOuterWithdraw:{FollowerOuterWithdraw};ProviderInnerDeposit:{ProviderInnerDeposit};TeldalioRoyalties:{TeldalioRoyalties};Timestamp:{Timestamp}")]
    public class ProtoJMCollBalanceHistory : global::ProtoBuf.IExtensible, ILoggableProtoObject
    {
        private IExtension __pbn__extensionData;
        IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [global::ProtoBuf.ProtoMember(1, Name = @"timestamp", IsRequired = true)]
        public long Timestamp { get; set; }

        /// <summary>
        /// Null means this amount was never set. For example, a fresh instance reads 0 here and its
        /// ShouldSerialize method returns false, while assigning 0 makes that method return true
        /// and writes a 0 on the wire.
        /// </summary>
        private long? __pbn__TeldalioRoyalties;
        [global::ProtoBuf.ProtoMember(2, Name = @"teldalioRoyalties", IsRequired = false)]
        public long TeldalioRoyalties
        {
            get => __pbn__TeldalioRoyalties ?? default(long);
            set => __pbn__TeldalioRoyalties = value;
        }
        public bool ShouldSerializeTeldalioRoyalties() => __pbn__TeldalioRoyalties != null;
        public void ResetTeldalioRoyalties() => __pbn__TeldalioRoyalties = null;

        /// <summary>
        /// This field uses the same nullable pattern as field 2. ResetFollowerOuterWithdraw clears
        /// it back to absent rather than to 0.
        /// </summary>
        private long? __pbn__FollowerOuterWithdraw;
        [global::ProtoBuf.ProtoMember(3, Name = @"followerOuterWithdraw", IsRequired = false)]
        public long FollowerOuterWithdraw
        {
            get => __pbn__FollowerOuterWithdraw ?? default(long);
            set => __pbn__FollowerOuterWithdraw = value;
        }
        public bool ShouldSerializeFollowerOuterWithdraw() => __pbn__FollowerOuterWithdraw != null;
        public void ResetFollowerOuterWithdraw() => __pbn__FollowerOuterWithdraw = null;

        private long? __pbn__ProviderInnerDeposit;
        [global::ProtoBuf.ProtoMember(4, Name = @"providerInnerDeposit", IsRequired = false)]
        public long ProviderInnerDeposit
        {
            get => __pbn__ProviderInnerDeposit ?? default(long);
            set => __pbn__ProviderInnerDeposit = value;
        }
        public bool ShouldSerializeProviderInnerDeposit() => __pbn__ProviderInnerDeposit != null;
        public void ResetProviderInnerDeposit() => __pbn__ProviderInnerDeposit = null;

        /// <summary>
        /// IsRequired = false on these members only states the default explicitly. Whether each one
        /// is written is decided by its ShouldSerialize method.
        /// </summary>
        private long? __pbn__BrokerCollateralDeposit;
        [global::ProtoBuf.ProtoMember(5, Name = @"brokerCollateralDeposit", IsRequired = false)]
        public long BrokerCollateralDeposit
        {
            get => __pbn__BrokerCollateralDeposit ?? default(long);
            set => __pbn__BrokerCollateralDeposit = value;
        }
        public bool ShouldSerializeBrokerCollateralDeposit() => __pbn__BrokerCollateralDeposit != null;
        public void ResetBrokerCollateralDeposit() => __pbn__BrokerCollateralDeposit = null;

        /// <summary>
        /// The fields are logged in alphabetical order rather than field order. Each optional
        /// amount passes its ShouldSerialize result, so the builder receives presence as well as
        /// value.
        /// </summary>
        void ILoggableProtoObject.Log(IProtoLogBuilder builder)
        {
            builder
               .Property(BrokerCollateralDeposit, ShouldSerializeBrokerCollateralDeposit(), nameof(BrokerCollateralDeposit))
               .Property(FollowerOuterWithdraw, ShouldSerializeFollowerOuterWithdraw(), nameof(FollowerOuterWithdraw))
               .Property(ProviderInnerDeposit, ShouldSerializeProviderInnerDeposit(), nameof(ProviderInnerDeposit))
               .Property(TeldalioRoyalties, ShouldSerializeTeldalioRoyalties(), nameof(TeldalioRoyalties))
               .TimestampProperty(Timestamp, nameof(Timestamp))
                ;
        }
    }
}
