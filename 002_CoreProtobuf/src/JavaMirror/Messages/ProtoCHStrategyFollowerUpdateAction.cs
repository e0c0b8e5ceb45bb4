using ProtoBuf;

namespace Core.Protobuf.JavaMirror.Messages
{
    /// <summary>
    /// What happened to a follower, in a ProtoJMFollowerEvent.
    /// </summary>
    [ProtoContract()]
    public enum ProtoCHStrategyFollowerUpdateAction
    {
        ADDED = 1,
        REMOVED = 2,
        UPDATED = 3,
    }
}
