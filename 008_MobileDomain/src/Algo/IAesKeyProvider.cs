/*
 * Exposes a string Key and reports readiness through IReadyStatusProvider.
 */
using Mobile.Domain.Application.Ready;

namespace Mobile.Domain.Algo;

public interface IAesKeyProvider : IReadyStatusProvider
{
  string Key { get; }
}
