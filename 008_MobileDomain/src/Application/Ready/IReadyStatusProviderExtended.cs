/*
 * Adds separate Ready and NotReady events to the ready-status provider contract.
 */
using System;

namespace Mobile.Domain.Application.Ready
{
  public interface IReadyStatusProviderExtended : IReadyStatusProvider
  {
    event Action? Ready;

    event Action? NotReady;
  }
}
