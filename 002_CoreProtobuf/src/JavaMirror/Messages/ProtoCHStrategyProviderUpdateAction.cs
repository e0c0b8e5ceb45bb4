using ProtoBuf;

namespace Core.Protobuf.JavaMirror.Messages
{
    /// <summary>
    /// What happened to a strategy provider, in a ProtoJMProviderEvent.
    /// </summary>
    [ProtoContract()]
    public enum ProtoCHStrategyProviderUpdateAction
    {
        CreateAction = 1,
        DeleteAction = 2,
        UpdateAction = 3,
    }
}
