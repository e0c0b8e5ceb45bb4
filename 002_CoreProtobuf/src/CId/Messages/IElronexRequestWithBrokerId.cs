namespace Core.Protobuf.CId.Messages
{
    /// <summary>
    /// An Elronex request that names the broker it is made for.
    /// </summary>
    public interface IElronexRequestWithBrokerId
    {
        string BrokerId { get; set; }
    }
}
