namespace Core.Protobuf.Common
{
    /// <summary>
    /// A message that knows the payload type number it travels under inside a ProtoMessage.
    /// </summary>
    public interface IHasPayloadType
    {
        uint PayloadType { get; }
    }
}
