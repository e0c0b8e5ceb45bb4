namespace Mobile.Connection.Connection.Requests
{
    /// <summary>
    /// A request that the ping handler answers by timing a proxy ping.
    /// </summary>
    public interface IPingRequest
    {
    }
}
