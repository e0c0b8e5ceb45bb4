/*
 * Loads broker configurations from file asynchronously, returning them together with the JSON
 * strings deemed invalid, and stores a JSON string.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Core.BrokerConfiguration;
using Core.Tools.Cancellation;

namespace Mobile.Domain.Application.Configuration
{
  public interface IBrokerConfigurationFileService
  {
    Task<(IReadOnlyCollection<IBrokerConfiguration> configurations, IReadOnlyCollection<string> invalidJson)> LoadFromFileAsync(IPublicCancellationToken publicCancellationToken);

    Task StoreAsync(string json);
  }
}
