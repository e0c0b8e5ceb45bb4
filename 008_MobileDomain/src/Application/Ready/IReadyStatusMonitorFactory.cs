/*
 * Creates an IReadyStatusMonitor from zero or more ready-status providers passed as params.
 */
namespace Mobile.Domain.Application.Ready
{
  public interface IReadyStatusMonitorFactory
  {
    IReadyStatusMonitor Create(params IReadyStatusProvider[] providers);
  }
}
