using ProtoBuf;

namespace Core.Protobuf.JavaMirror.Messages
{
    /// <summary>
    /// Who sees a provider's open positions. TO_ALL is the older name of JM_VISIBLE and shares its
    /// value.
    /// </summary>
    [ProtoContract()]
    public enum ProtoJMVisibility
    {
        JM_VISIBLE = 0,
        JM_HIDDEN = 1,
        JM_VISIBLE_FOR_FOLLOWERS = 2,
        TO_ALL = JM_VISIBLE,
    }
}
