namespace Mobile.Domain.Application.Ready
{
    /// <summary>
    /// Ready while the whole system is: connected, authorized and with its base data loaded.
    /// </summary>
    public interface ISystemReadyMonitor : IReadyStatusProviderExtended
    {
    }
}
