/*
 * One point of a followers chart: a required timestamp plus live and demo follower counts, each of
 * which records whether it was set. Log writes the timestamp through TimestampProperty and passes
 * each count together with its presence flag. Fields the class does not know are kept in the
 * extension storage.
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
    /// Followers of a strategy provider on one day (Unix milliseconds of the day's start).
    /// </summary>
    [ProtoContract()]
    [DebuggerDisplay("DemoFollowersCount:{DemoFollowersCount};LiveFollowersCount:{LiveFollowersCount};Timestamp:{Timestamp}")]
    public class ProtoJMFollowersChartPoint : IExtensible, ILoggableProtoObject
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// Required, so it is written even when 0. The value is in Unix milliseconds, so two
        /// consecutive daily points differ by 86,400,000.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"timestamp")]
        public long Timestamp { get; set; }

        /// <summary>
        /// While unset the getter returns 0, so a missing count and an explicit 0 look the same
        /// here. ShouldSerializeLiveFollowersCount tells them apart and decides whether field 2 is
        /// written. ResetLiveFollowersCount makes the count unset again.
        /// </summary>
        [ProtoMember(2, Name = @"liveFollowersCount")]
        public int LiveFollowersCount
        {
            get => __pbn__LiveFollowersCount.GetValueOrDefault();
            set => __pbn__LiveFollowersCount = value;
        }
        public bool ShouldSerializeLiveFollowersCount() => __pbn__LiveFollowersCount != null;
        public void ResetLiveFollowersCount() => __pbn__LiveFollowersCount = null;
        private int? __pbn__LiveFollowersCount;

        /// <summary>
        /// Follows the same presence rules as the live count, on field 3.
        /// </summary>
        [ProtoMember(3, Name = @"demoFollowersCount")]
        public int DemoFollowersCount
        {
            get => __pbn__DemoFollowersCount.GetValueOrDefault();
            set => __pbn__DemoFollowersCount = value;
        }
        public bool ShouldSerializeDemoFollowersCount() => __pbn__DemoFollowersCount != null;
        public void ResetDemoFollowersCount() => __pbn__DemoFollowersCount = null;
        private int? __pbn__DemoFollowersCount;

        public void Log(IProtoLogBuilder builder)
        {
            builder.TimestampProperty(Timestamp, nameof(Timestamp))
                .Property(LiveFollowersCount, ShouldSerializeLiveFollowersCount(), nameof(LiveFollowersCount))
                .Property(DemoFollowersCount, ShouldSerializeDemoFollowersCount(), nameof(DemoFollowersCount));
        }
    }
}
