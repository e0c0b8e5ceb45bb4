namespace Core.Protobuf
{
    /// <summary>
    /// An item of a chunked list that has an id, so items repeated across chunks can be dropped.
    /// </summary>
    public interface IId
    {
        long GetId();
    }
}
