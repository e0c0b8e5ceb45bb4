namespace Core.Protobuf.Server.Common
{
    /// <summary>
    /// A server event about one position.
    /// </summary>
    public interface IProtoPositionChangedEvent
    {
        long PositionId { get; }
    }
}
