/*
 * Response with a provider id and three follower counts. All four are optional, and each is kept
 * in a nullable field so the message can tell a value that was not sent from a zero. Log passes
 * each value together with its ShouldSerialize flag. The payload type defaults to
 * JM_GET_PROVIDER_FOLLOWERS_STATS_RES and is exposed as a uint through IHasPayloadType.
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
    /// Response to ProtoJMGetProviderFollowersStatsReq.
    /// </summary>
    [ProtoContract()]
    [DebuggerDisplay("ActiveDemoFollowersCount:{ActiveDemoFollowersCount};ActiveLiveFollowersCount:{ActiveLiveFollowersCount};AllTimeActiveFollowersCount:{AllTimeActiveFollowersCount};StrategyProviderId:{StrategyProviderId}")]
    public class ProtoJMGetProviderFollowersStatsRes : IExtensible, IHasPayloadType, ILoggableProtoObject
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// Reads as the default while unset, and only an assigned value is written as field 1.
        /// </summary>
        [ProtoMember(1, Name = @"payloadType")]
        [DefaultValue(ProtoCHPayloadType.JM_GET_PROVIDER_FOLLOWERS_STATS_RES)]
        public ProtoCHPayloadType PayloadType
        {
            get => __pbn__PayloadType ?? ProtoCHPayloadType.JM_GET_PROVIDER_FOLLOWERS_STATS_RES;
            set => __pbn__PayloadType = value;
        }
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;
        private ProtoCHPayloadType? __pbn__PayloadType;

        /// <summary>
        /// Unlike the id in the request, this one is optional. The getter returns 0 when unset, so
        /// check ShouldSerializeStrategyProviderId before trusting a 0.
        /// </summary>
        [ProtoMember(2, Name = @"strategyProviderId")]
        public long StrategyProviderId
        {
            get => __pbn__StrategyProviderId.GetValueOrDefault();
            set => __pbn__StrategyProviderId = value;
        }
        public bool ShouldSerializeStrategyProviderId() => __pbn__StrategyProviderId != null;
        public void ResetStrategyProviderId() => __pbn__StrategyProviderId = null;
        private long? __pbn__StrategyProviderId;

        /// <summary>
        /// Same presence pattern on field 3: an unset count reads as 0 and is not written.
        /// ResetActiveLiveFollowersCount makes the count unset again after an assignment.
        /// </summary>
        [ProtoMember(3, Name = @"activeLiveFollowersCount")]
        public int ActiveLiveFollowersCount
        {
            get => __pbn__ActiveLiveFollowersCount.GetValueOrDefault();
            set => __pbn__ActiveLiveFollowersCount = value;
        }
        public bool ShouldSerializeActiveLiveFollowersCount() => __pbn__ActiveLiveFollowersCount != null;
        public void ResetActiveLiveFollowersCount() => __pbn__ActiveLiveFollowersCount = null;
        private int? __pbn__ActiveLiveFollowersCount;

        /// <summary>
        /// Field 4 is stored separately from the live count. Nothing here adds the two together or
        /// checks either one against AllTimeActiveFollowersCount.
        /// </summary>
        [ProtoMember(4, Name = @"activeDemoFollowersCount")]
        public int ActiveDemoFollowersCount
        {
            get => __pbn__ActiveDemoFollowersCount.GetValueOrDefault();
            set => __pbn__ActiveDemoFollowersCount = value;
        }
        public bool ShouldSerializeActiveDemoFollowersCount() => __pbn__ActiveDemoFollowersCount != null;
        public void ResetActiveDemoFollowersCount() => __pbn__ActiveDemoFollowersCount = null;
        private int? __pbn__ActiveDemoFollowersCount;

        /// <summary>
        /// Field 5 follows the same presence rules. Example: after a decode that carried only
        /// fields 2 and 3, this property reads 0 and ShouldSerializeAllTimeActiveFollowersCount
        /// returns false.
        /// </summary>
        [ProtoMember(5, Name = @"allTimeActiveFollowersCount")]
        public int AllTimeActiveFollowersCount
        {
            get => __pbn__AllTimeActiveFollowersCount.GetValueOrDefault();
            set => __pbn__AllTimeActiveFollowersCount = value;
        }
        public bool ShouldSerializeAllTimeActiveFollowersCount() => __pbn__AllTimeActiveFollowersCount != null;
        public void ResetAllTimeActiveFollowersCount() => __pbn__AllTimeActiveFollowersCount = null;
        private int? __pbn__AllTimeActiveFollowersCount;

        /// <summary>
        /// The cast gives the same number the PayloadType getter reports, including the default
        /// while the field is unset.
        /// </summary>
        uint IHasPayloadType.PayloadType => (uint)PayloadType;

        public void Log(IProtoLogBuilder builder)
        {
            // Each call hands the builder the value together with whether it was set, so an unset
            // count and an explicit 0 reach the builder with different flags.
            builder.Property(StrategyProviderId, ShouldSerializeStrategyProviderId(), nameof(StrategyProviderId))
                .Property(ActiveLiveFollowersCount, ShouldSerializeActiveLiveFollowersCount(), nameof(ActiveLiveFollowersCount))
                .Property(ActiveDemoFollowersCount, ShouldSerializeActiveDemoFollowersCount(), nameof(ActiveDemoFollowersCount))
                .Property(AllTimeActiveFollowersCount, ShouldSerializeAllTimeActiveFollowersCount(), nameof(AllTimeActiveFollowersCount));
        }
    }
}
