/*
 * Exposes a string-keyed dictionary of broker configurations, with no change event or readiness
 * reporting.
 */
using Core.BrokerConfiguration;
using System.Collections.Generic;

namespace Mobile.Domain.Application.Configuration
{
  public interface IPrecompiledBrokerConfigurationSetProvider
  {
    Dictionary<string, IBrokerConfiguration> Set { get; }
  }
}
