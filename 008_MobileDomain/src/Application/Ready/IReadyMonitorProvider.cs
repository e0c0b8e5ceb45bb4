/*
 * Supplies the ready-status providers to monitor, as a sequence.
 */
using System.Collections.Generic;

namespace Mobile.Domain.Application.Ready
{
  public interface IReadyMonitorProvider
  {
    IEnumerable<IReadyStatusProvider> GetReadyMonitors();
  }
}
