namespace Core.Protobuf.Server.Common
{
    /// <summary>
    /// A refused trader sign-in, whichever request was refused.
    /// </summary>
    public interface IProtoTraderAuthErrorResponse
    {
        ProtoResultCode ErrorCode { get; }
    }
}
