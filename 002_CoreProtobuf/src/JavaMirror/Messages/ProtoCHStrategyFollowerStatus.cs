using ProtoBuf;

namespace Core.Protobuf.JavaMirror.Messages
{
    /// <summary>
    /// State of a copying (follower) account.
    /// </summary>
    [ProtoContract()]
    public enum ProtoCHStrategyFollowerStatus
    {
        Started = 1,
        Stopping = 2,
        Stopped = 3,
        Error = 4,
        Deleted = 5,
    }
}
