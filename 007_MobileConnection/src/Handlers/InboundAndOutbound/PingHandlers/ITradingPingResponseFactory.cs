namespace Mobile.Connection.Handlers.InboundAndOutbound.PingHandlers
{
    /// <summary>
    /// Ping responses of the trading server connection.
    /// </summary>
    public interface ITradingPingResponseFactory : IPingResponseFactory
    {
    }
}
