/*
 * Base readiness contract: an IsReady flag and a nullable IsReadyChanged event.
 */
using System;

namespace Mobile.Domain.Application.Ready
{
  public interface IReadyStatusProviderBase
  {
    bool IsReady { get; }

    event Action? IsReadyChanged;
  }
}
