/*
 * Filter request for provider search, with twenty-one optional fields after the payload type.
 * Scalars and strings keep a nullable backing field, so ShouldSerializeX tells an unset filter
 * from one set explicitly to zero, false or empty. Range filters are nested messages that count as
 * unset while null. Log walks every field in field-number order, passing the set flag where one
 * exists and using a separate timestamp call for the two time fields.
 */
using Core.Protobuf.Common;
using Core.Protobuf.Server.Interfaces;
using ProtoBuf;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;

namespace Core.Protobuf.JavaMirror.Messages
{
    /// <summary>
    /// Search of strategy providers to copy; every set field narrows the result. Skip and Limit
    /// page it.
    /// </summary>
    [ProtoContract()]
    [DebuggerDisplay("AllTimeRoi:{AllTimeRoi};Balance:{Balance};BrokerNameForIsolatedPlant:{BrokerNameForIsolatedPlant};CommissionRate:{CommissionRate};FollowersAmount:{FollowersAmount};FundsInManagement:{FundsInManagement};LastDealTimestamp:{LastDealTimestamp};Limit:{Limit};Live:{Live};ManagementFee:{ManagementFee};PerformanceFee:{PerformanceFee};ReturnStopped:{ReturnStopped};ReturnWithoutOpenPositions:{ReturnWithoutOpenPositions};Roi:{Roi};SearchSortingType:{SearchSortingType};Skip:{Skip};StrategyProviderName:{StrategyProviderName};TimeFrameRoi:{TimeFrameRoi};ToTimestamp:{ToTimestamp};UserId:{UserId}")]
    public class ProtoJMStrategyProviderSearchReq : IExtensible, IHasPayloadType, ILoggableProtoObject
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, Name = @"payloadType")]
        [DefaultValue(ProtoCHPayloadType.JM_STRATEGY_PROVIDER_SEARCH_REQ)]
        public ProtoCHPayloadType PayloadType
        {
            // Unset reads as JM_STRATEGY_PROVIDER_SEARCH_REQ; field 1 is written only after
            // assignment, and Log leaves it out.
            get => __pbn__PayloadType ?? ProtoCHPayloadType.JM_STRATEGY_PROVIDER_SEARCH_REQ;
            set => __pbn__PayloadType = value;
        }
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;
        private ProtoCHPayloadType? __pbn__PayloadType;

        /// <summary>
        /// Unset and an explicit 0 both read 0, and only ShouldSerializeSkip tells them apart. For
        /// example, Skip 40 with Limit 20 asks for items 41 to 60, the third page of 20.
        /// </summary>
        [ProtoMember(2, Name = @"skip")]
        public int Skip
        {
            get => __pbn__Skip.GetValueOrDefault();
            set => __pbn__Skip = value;
        }
        public bool ShouldSerializeSkip() => __pbn__Skip != null;
        public void ResetSkip() => __pbn__Skip = null;
        private int? __pbn__Skip;

        /// <summary>
        /// After a read, ShouldSerializeLimit is true only if field 3 was present, which separates
        /// an absent limit from a Limit of 0.
        /// </summary>
        [ProtoMember(3, Name = @"limit")]
        public int Limit
        {
            get => __pbn__Limit.GetValueOrDefault();
            set => __pbn__Limit = value;
        }
        public bool ShouldSerializeLimit() => __pbn__Limit != null;
        public void ResetLimit() => __pbn__Limit = null;
        private int? __pbn__Limit;

        /// <summary>
        /// Minimum balance.
        /// </summary>
        [ProtoMember(4, Name = @"balance")]
        public long Balance
        {
            // Reads 0 when no minimum was sent, so check ShouldSerializeBalance before treating 0
            // as a real bound.
            get => __pbn__Balance.GetValueOrDefault();
            set => __pbn__Balance = value;
        }
        public bool ShouldSerializeBalance() => __pbn__Balance != null;
        public void ResetBalance() => __pbn__Balance = null;
        private long? __pbn__Balance;

        /// <summary>
        /// Range filter sent as a nested message; null means no bound and writes nothing.
        /// </summary>
        [ProtoMember(5, Name = @"allTimeRoi")]
        public ProtoLongRange AllTimeRoi { get; set; }

        [ProtoMember(6, Name = @"brokerNameForIsolatedPlant")]
        [DefaultValue("")]
        public string BrokerNameForIsolatedPlant
        {
            // Never returns null, because unset reads as an empty string. Setting null clears the
            // field, while setting an empty string marks it set and writes an empty field 6.
            get => __pbn__BrokerNameForIsolatedPlant ?? "";
            set => __pbn__BrokerNameForIsolatedPlant = value;
        }
        public bool ShouldSerializeBrokerNameForIsolatedPlant() => __pbn__BrokerNameForIsolatedPlant != null;
        public void ResetBrokerNameForIsolatedPlant() => __pbn__BrokerNameForIsolatedPlant = null;
        private string __pbn__BrokerNameForIsolatedPlant;

        /// <summary>
        /// Unset reads false, the same as an explicit false, so
        /// ShouldSerializeReturnWithoutOpenPositions is the only way to know the flag was sent.
        /// </summary>
        [ProtoMember(7, Name = @"returnWithoutOpenPositions")]
        public bool ReturnWithoutOpenPositions
        {
            get => __pbn__ReturnWithoutOpenPositions.GetValueOrDefault();
            set => __pbn__ReturnWithoutOpenPositions = value;
        }
        public bool ShouldSerializeReturnWithoutOpenPositions() => __pbn__ReturnWithoutOpenPositions != null;
        public void ResetReturnWithoutOpenPositions() => __pbn__ReturnWithoutOpenPositions = null;
        private bool? __pbn__ReturnWithoutOpenPositions;

        [ProtoMember(8, Name = @"strategyProviderName")]
        [DefaultValue("")]
        public string StrategyProviderName
        {
            // Uses the same empty-string fallback as BrokerNameForIsolatedPlant; assigning null
            // returns it to unset.
            get => __pbn__StrategyProviderName ?? "";
            set => __pbn__StrategyProviderName = value;
        }
        public bool ShouldSerializeStrategyProviderName() => __pbn__StrategyProviderName != null;
        public void ResetStrategyProviderName() => __pbn__StrategyProviderName = null;
        private string __pbn__StrategyProviderName;

        /// <summary>
        /// Only providers that dealt after this time (Unix milliseconds).
        /// </summary>
        [ProtoMember(9, Name = @"lastDealTimestamp")]
        public long LastDealTimestamp
        {
            // Unset reads 0, which is the Unix epoch, so an absent filter and an epoch filter look
            // alike without ShouldSerializeLastDealTimestamp.
            get => __pbn__LastDealTimestamp.GetValueOrDefault();
            set => __pbn__LastDealTimestamp = value;
        }
        public bool ShouldSerializeLastDealTimestamp() => __pbn__LastDealTimestamp != null;
        public void ResetLastDealTimestamp() => __pbn__LastDealTimestamp = null;
        private long? __pbn__LastDealTimestamp;

        [ProtoMember(10, Name = @"searchSortingType")]
        public ProtoJMSearchSortingType SearchSortingType
        {
            // The enum's default is 0, and 0 names no sort order because the members run from 1 to
            // 8, so an unset field reads as an unnamed value.
            get => __pbn__SearchSortingType.GetValueOrDefault();
            set => __pbn__SearchSortingType = value;
        }
        public bool ShouldSerializeSearchSortingType() => __pbn__SearchSortingType != null;
        public void ResetSearchSortingType() => __pbn__SearchSortingType = null;
        private ProtoJMSearchSortingType? __pbn__SearchSortingType;

        /// <summary>
        /// Getter-only list that starts empty; add names to it, and an empty list sends no field
        /// 11.
        /// </summary>
        [ProtoMember(11, Name = @"brokerNameOfUserAccount")]
        public List<string> BrokerNameOfUserAccount { get; } = new List<string>();

        [ProtoMember(12, Name = @"live")]
        public bool Live
        {
            // Unset reads false; ShouldSerializeLive distinguishes that from an explicit false.
            get => __pbn__Live.GetValueOrDefault();
            set => __pbn__Live = value;
        }
        public bool ShouldSerializeLive() => __pbn__Live != null;
        public void ResetLive() => __pbn__Live = null;
        private bool? __pbn__Live;

        /// <summary>
        /// Separate from AllTimeRoi; null sends no field 13.
        /// </summary>
        [ProtoMember(13, Name = @"roi")]
        public ProtoLongRange Roi { get; set; }

        [ProtoMember(14, Name = @"timeFrameRoi")]
        public ProtoTimeFrameRoi TimeFrameRoi
        {
            // Unset yields the enum's zero value, whether or not ProtoTimeFrameRoi names one.
            get => __pbn__TimeFrameRoi.GetValueOrDefault();
            set => __pbn__TimeFrameRoi = value;
        }
        public bool ShouldSerializeTimeFrameRoi() => __pbn__TimeFrameRoi != null;
        public void ResetTimeFrameRoi() => __pbn__TimeFrameRoi = null;
        private ProtoTimeFrameRoi? __pbn__TimeFrameRoi;

        /// <summary>
        /// The five range filters below share one rule: null means no filter, and no field is
        /// written. FollowersAmount, CommissionRate and the two fees use ProtoIntRange, and
        /// FundsInManagement uses ProtoLongRange.
        /// </summary>
        [ProtoMember(15, Name = @"followersAmount")]
        public ProtoIntRange FollowersAmount { get; set; }

        [ProtoMember(16, Name = @"fundsInManagement")]
        public ProtoLongRange FundsInManagement { get; set; }

        [ProtoMember(17, Name = @"commissionRate")]
        public ProtoIntRange CommissionRate { get; set; }

        [ProtoMember(18, Name = @"managementFee")]
        public ProtoIntRange ManagementFee { get; set; }

        [ProtoMember(19, Name = @"performanceFee")]
        public ProtoIntRange PerformanceFee { get; set; }

        /// <summary>
        /// Only providers created before this time (Unix milliseconds).
        /// </summary>
        [ProtoMember(20, Name = @"toTimestamp")]
        public long ToTimestamp
        {
            // Reads 0 when unset; ShouldSerializeToTimestamp shows whether field 20 is present.
            get => __pbn__ToTimestamp.GetValueOrDefault();
            set => __pbn__ToTimestamp = value;
        }
        public bool ShouldSerializeToTimestamp() => __pbn__ToTimestamp != null;
        public void ResetToTimestamp() => __pbn__ToTimestamp = null;
        private long? __pbn__ToTimestamp;

        [ProtoMember(21, Name = @"userId")]
        public long UserId
        {
            // Unset reads 0, so check ShouldSerializeUserId before using 0 as an id.
            get => __pbn__UserId.GetValueOrDefault();
            set => __pbn__UserId = value;
        }
        public bool ShouldSerializeUserId() => __pbn__UserId != null;
        public void ResetUserId() => __pbn__UserId = null;
        private long? __pbn__UserId;

        [ProtoMember(22, Name = @"returnStopped")]
        public bool ReturnStopped
        {
            // Optional flag that reads false when unset, with ShouldSerializeReturnStopped as the
            // set marker.
            get => __pbn__ReturnStopped.GetValueOrDefault();
            set => __pbn__ReturnStopped = value;
        }
        public bool ShouldSerializeReturnStopped() => __pbn__ReturnStopped != null;
        public void ResetReturnStopped() => __pbn__ReturnStopped = null;
        private bool? __pbn__ReturnStopped;

        /// <summary>
        /// Exposes the enum as a uint for IHasPayloadType.
        /// </summary>
        uint IHasPayloadType.PayloadType => (uint)PayloadType;

        public void Log(IProtoLogBuilder builder)
        {
            // Optional scalars are logged with their ShouldSerialize flag beside the value,
            // because the value alone cannot show whether it was set. Range filters and the list
            // pass without a flag, since null or empty already marks them unset. The two Unix
            // millisecond fields go through TimestampProperty.
            builder.Property(Skip, ShouldSerializeSkip(), nameof(Skip))
                .Property(Limit, ShouldSerializeLimit(), nameof(Limit))
                .Property(Balance, ShouldSerializeBalance(), nameof(Balance))
                .Property(AllTimeRoi, nameof(AllTimeRoi))
                .Property(BrokerNameForIsolatedPlant, ShouldSerializeBrokerNameForIsolatedPlant(), nameof(BrokerNameForIsolatedPlant))
                .Property(ReturnWithoutOpenPositions, ShouldSerializeReturnWithoutOpenPositions(), nameof(ReturnWithoutOpenPositions))
                .Property(StrategyProviderName, ShouldSerializeStrategyProviderName(), nameof(StrategyProviderName))
                .TimestampProperty(LastDealTimestamp, ShouldSerializeLastDealTimestamp(), nameof(LastDealTimestamp))
                .Property(SearchSortingType, ShouldSerializeSearchSortingType(), nameof(SearchSortingType))
                .ListProperty(BrokerNameOfUserAccount, nameof(BrokerNameOfUserAccount))
                .Property(Live, ShouldSerializeLive(), nameof(Live))
                .Property(Roi, nameof(Roi))
                .Property(TimeFrameRoi, ShouldSerializeTimeFrameRoi(), nameof(TimeFrameRoi))
                .Property(FollowersAmount, nameof(FollowersAmount))
                .Property(FundsInManagement, nameof(FundsInManagement))
                .Property(CommissionRate, nameof(CommissionRate))
                .Property(ManagementFee, nameof(ManagementFee))
                .Property(PerformanceFee, nameof(PerformanceFee))
                .TimestampProperty(ToTimestamp, ShouldSerializeToTimestamp(), nameof(ToTimestamp))
                .Property(UserId, ShouldSerializeUserId(), nameof(UserId))
                .Property(ReturnStopped, ShouldSerializeReturnStopped(), nameof(ReturnStopped));
        }
    }
}
