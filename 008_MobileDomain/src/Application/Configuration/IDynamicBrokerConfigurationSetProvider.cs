/*
 * Broker configurations keyed by string, with Changed and BrokerConfigurationSetReceived events;
 * only Changed is declared nullable.
 */
using Core.BrokerConfiguration;
using System;
using System.Collections.Generic;

namespace Mobile.Domain.Application.Configuration
{
  public interface IDynamicBrokerConfigurationSetProvider
  {
    Dictionary<string, IBrokerConfiguration> Set { get; }

    event Action? Changed;

    event Action BrokerConfigurationSetReceived;
  }
}
