/*
 * Identifies one follower for reporting as a protobuf-net message of three required fields. It
 * keeps any unrecognised wire fields and logs its properties alphabetically through an
 * IProtoLogBuilder.
 */
using Core.Protobuf.Common;
using ProtoBuf;
using System.Diagnostics;

namespace Core.Protobuf.JavaMirror.Messages
{
    [ProtoContract]
    [DebuggerDisplay("FollowerId:{FollowerId};IsFromManagerEnvironment:{IsFromManagerEnvironment};TraderLogin:{TraderLogin}")]
    public class ProtoJMReportingFollower : IExtensible, ILoggableProtoObject
    {
        [ProtoMember(1, Name = @"followerId", IsRequired = true)]
        public long FollowerId { get; set; }
        [ProtoMember(2, Name = @"traderLogin", IsRequired = true)]
        public long TraderLogin { get; set; }
        /// <summary>
        /// Tag 3 is not used in this class, so IsFromManagerEnvironment is read and written under
        /// tag 4. Changing that number would stop it matching data written with tag 4.
        /// </summary>
        [ProtoMember(4, Name = @"isFromManagerEnvironment", IsRequired = true)]
        public bool IsFromManagerEnvironment { get; set; }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing) => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        private IExtension __pbn__extensionData;

        void ILoggableProtoObject.Log(IProtoLogBuilder builder)
            => builder.Property(FollowerId, nameof(FollowerId))
                    .Property(IsFromManagerEnvironment, nameof(IsFromManagerEnvironment))
                    .Property(TraderLogin, nameof(TraderLogin));
    }
}
