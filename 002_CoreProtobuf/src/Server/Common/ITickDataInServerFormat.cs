namespace Core.Protobuf.Server.Common
{
    /// <summary>
    /// A tick as the server sends it: a millisecond timestamp and a price in server quote format.
    /// Both may be deltas from the previous tick until corrected.
    /// </summary>
    public interface ITickDataInServerFormat
    {
        long Timestamp { get; set; }

        long Tick { get; set; }
    }
}
