/*
 * Exposes the product name with its version, a test-tools toggle and the memory log message limit.
 */
namespace Mobile.Domain.Application;

public interface IInstrumentationConfigurationService
{
  string SimplifiedProductNameWithVersion { get; }

  bool ShowTestTools { get; }

  int MemoryLogMaxMessages { get; }
}
