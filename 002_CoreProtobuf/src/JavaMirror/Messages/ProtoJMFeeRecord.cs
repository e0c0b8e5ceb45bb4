/*
 * Carries one fee charge as a protobuf-net message with five required fields that are written on
 * every serialization and five optional ones whose nullable backing fields record whether they
 * were ever set. The serializer asks ShouldSerializeX whether to write each optional field, and
 * ResetX returns that field to unset. Unrecognised wire fields are kept in the extension store,
 * and Log hands all ten properties to an IProtoLogBuilder.
 */
using Core.Protobuf.Common;
using ProtoBuf;
using System.Diagnostics;

namespace Core.Protobuf.JavaMirror.Messages
{
    /// <summary>
    /// One fee charge from a follower to a provider. The three USD amounts and TeldalioRoyalties are
    /// optional doubles, and unset ones read as 0.0.
    /// </summary>
    [ProtoContract]
    [DebuggerDisplay("CreateTimestamp:{CreateTimestamp};FollowerHasInnerBrokerName:{FollowerHasInnerBrokerName};FollowerId:{FollowerId};ManagementFeeUsd:{ManagementFeeUsd};PerformanceFeeUsd:{PerformanceFeeUsd};ProviderDepositSkipped:{ProviderDepositSkipped};ProviderHasInnerBrokerName:{ProviderHasInnerBrokerName};ProviderId:{ProviderId};TeldalioRoyalties:{TeldalioRoyalties};VolumeFeeUsd:{VolumeFeeUsd}")]
    public class ProtoJMFeeRecord : IExtensible, ILoggableProtoObject
    {
        /// <summary>
        /// Tag numbers identify fields on the wire, so they must not change. Required value fields
        /// like this one are written even when they hold 0 or false.
        /// </summary>
        [ProtoMember(1, Name = @"createTimestamp", IsRequired = true)]
        public long CreateTimestamp { get; set; }
        [ProtoMember(2, Name = @"followerId", IsRequired = true)]
        public long FollowerId { get; set; }
        [ProtoMember(3, Name = @"providerId", IsRequired = true)]
        public long ProviderId { get; set; }
        /// <summary>
        /// ProviderHasInnerBrokerName and FollowerHasInnerBrokerName are required bools, so a false
        /// value is always sent explicitly.
        /// </summary>
        [ProtoMember(4, Name = @"providerHasInnerBrokerName", IsRequired = true)]
        public bool ProviderHasInnerBrokerName { get; set; }
        [ProtoMember(5, Name = @"followerHasInnerBrokerName", IsRequired = true)]
        public bool FollowerHasInnerBrokerName { get; set; }
        /// <summary>
        /// For example, assigning 0.0 makes ShouldSerializeVolumeFeeUsd true and writes an explicit
        /// zero. A record that never had VolumeFeeUsd assigned also reads 0.0 but writes nothing.
        /// </summary>
        [ProtoMember(6, Name = @"volumeFeeUsd", IsRequired = false)]
        public double VolumeFeeUsd
        {
            get => __pbn__VolumeFeeUsd ?? default;
            set => __pbn__VolumeFeeUsd = value;
        }
        public bool ShouldSerializeVolumeFeeUsd() => __pbn__VolumeFeeUsd != null;
        /// <summary>
        /// After a reset the field is left out of the next serialization. ManagementFeeUsd,
        /// PerformanceFeeUsd and TeldalioRoyalties repeat this pattern.
        /// </summary>
        public void ResetVolumeFeeUsd() => __pbn__VolumeFeeUsd = null;
        /// <summary>
        /// Null means unset, and the public getter never exposes that null.
        /// </summary>
        private double? __pbn__VolumeFeeUsd;

        [ProtoMember(7, Name = @"managementFeeUsd", IsRequired = false)]
        public double ManagementFeeUsd
        {
            get => __pbn__ManagementFeeUsd ?? default;
            set => __pbn__ManagementFeeUsd = value;
        }
        public bool ShouldSerializeManagementFeeUsd() => __pbn__ManagementFeeUsd != null;
        public void ResetManagementFeeUsd() => __pbn__ManagementFeeUsd = null;
        private double? __pbn__ManagementFeeUsd;

        [ProtoMember(8, Name = @"performanceFeeUsd", IsRequired = false)]
        public double PerformanceFeeUsd
        {
            get => __pbn__PerformanceFeeUsd ?? default;
            set => __pbn__PerformanceFeeUsd = value;
        }
        public bool ShouldSerializePerformanceFeeUsd() => __pbn__PerformanceFeeUsd != null;
        public void ResetPerformanceFeeUsd() => __pbn__PerformanceFeeUsd = null;
        private double? __pbn__PerformanceFeeUsd;

        [ProtoMember(9, Name = @"teldalioRoyalties", IsRequired = false)]
        public double TeldalioRoyalties
        {
            get => __pbn__TeldalioRoyalties ?? default;
            set => __pbn__TeldalioRoyalties = value;
        }
        public bool ShouldSerializeTeldalioRoyalties() => __pbn__TeldalioRoyalties != null;
        public void ResetTeldalioRoyalties() => __pbn__TeldalioRoyalties = null;
        private double? __pbn__TeldalioRoyalties;

        /// <summary>
        /// This field follows the same pattern with a bool: unset reads false, and only
        /// ShouldSerializeProviderDepositSkipped tells it apart from an assigned false.
        /// </summary>
        [ProtoMember(10, Name = @"providerDepositSkipped", IsRequired = false)]
        public bool ProviderDepositSkipped
        {
            get => __pbn__ProviderDepositSkipped ?? default;
            set => __pbn__ProviderDepositSkipped = value;
        }
        public bool ShouldSerializeProviderDepositSkipped() => __pbn__ProviderDepositSkipped != null;
        public void ResetProviderDepositSkipped() => __pbn__ProviderDepositSkipped = null;
        private bool? __pbn__ProviderDepositSkipped;

        /// <summary>
        /// Returns the store for unrecognised wire fields, creating it only when createIfMissing is
        /// true.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        private IExtension __pbn__extensionData;

        /// <summary>
        /// Properties are logged in alphabetical order, not tag order. Each optional value is
        /// passed with its ShouldSerialize flag, and CreateTimestamp goes through
        /// TimestampProperty.
        /// </summary>
        void ILoggableProtoObject.Log(IProtoLogBuilder builder)
            => builder.TimestampProperty(CreateTimestamp, nameof(CreateTimestamp))
                    .Property(FollowerHasInnerBrokerName, nameof(FollowerHasInnerBrokerName))
                    .Property(FollowerId, nameof(FollowerId))
                    .Property(ManagementFeeUsd, ShouldSerializeManagementFeeUsd(), nameof(ManagementFeeUsd))
                    .Property(PerformanceFeeUsd, ShouldSerializePerformanceFeeUsd(), nameof(PerformanceFeeUsd))
                    .Property(ProviderDepositSkipped, ShouldSerializeProviderDepositSkipped(), nameof(ProviderDepositSkipped))
                    .Property(ProviderHasInnerBrokerName, nameof(ProviderHasInnerBrokerName))
                    .Property(ProviderId, nameof(ProviderId))
                    .Property(TeldalioRoyalties, ShouldSerializeTeldalioRoyalties(), nameof(TeldalioRoyalties))
                    .Property(VolumeFeeUsd, ShouldSerializeVolumeFeeUsd(), nameof(VolumeFeeUsd));
    }
}
