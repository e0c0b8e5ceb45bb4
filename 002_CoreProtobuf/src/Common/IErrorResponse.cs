namespace Core.Protobuf.Common
{
    /// <summary>
    /// A server reply that reports a failed request: its error code and, optionally, a description.
    /// </summary>
    public interface IErrorResponse
    {
        string ErrorCode { get; }

        string Description { get; }
    }
}
