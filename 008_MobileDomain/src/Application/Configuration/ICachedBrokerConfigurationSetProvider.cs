/*
 * Readiness-reporting holder of a string-keyed broker configuration dictionary, with a nullable
 * Changed event.
 */
using Core.BrokerConfiguration;
using System;
using System.Collections.Generic;
using Mobile.Domain.Application.Ready;

namespace Mobile.Domain.Application.Configuration
{
  public interface ICachedBrokerConfigurationSetProvider : IReadyStatusProvider
  {
    Dictionary<string, IBrokerConfiguration> Set { get; }

    event Action? Changed;
  }
}
