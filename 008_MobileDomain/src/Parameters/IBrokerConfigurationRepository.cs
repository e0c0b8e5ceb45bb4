using System;
using System.Collections.Generic;
using Core.BrokerConfiguration;

namespace Mobile.Domain.Parameters;

/// <summary>
/// Repository of broker configurations available for the current user
/// </summary>
public interface IBrokerConfigurationRepository
{
    /// <summary>
    /// Current brokerConfiguration
    /// </summary>
    IBrokerConfiguration CurrentBrokerConfiguration { get; }
    
    /// <summary>
    /// List of brokerConfigurations available
    /// </summary>
    Dictionary<string, IBrokerConfiguration> Set { get; }

    /// <summary>
    /// Whether brokerConfiguration ws received (for the current user).
    /// For some users default value is used with isConfigurationReceived=false
    /// </summary>
    bool IsDynamicConfigurationReceived { get; }

    /// <summary>
    /// Current brokerConfiguration was changed, xall CurrentBrokerConfiguration
    /// </summary>
    event Action CurrentBrokerConfigurationChanged;
    
    /// <summary>
    /// Set of brokerConfigurations was changed, xall brokerConfigurations Set
    /// </summary>
    event Action SetChanged;
}
