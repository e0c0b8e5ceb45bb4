namespace Core.Protobuf.CId.Messages
{
    /// <summary>
    /// An Elronex request that names the client application that makes it.
    /// </summary>
    public interface IElronexRequestWithClientId
    {
        string ClientId { get; set; }
    }
}
