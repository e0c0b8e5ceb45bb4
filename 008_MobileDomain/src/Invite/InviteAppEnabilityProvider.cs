/*
 * Singleton that decides whether the invite feature is on. It is always off for the
 * CrossBrokerTandC build type; otherwise the current broker configuration decides. The value is
 * computed in the constructor and again on each broker configuration change, and
 * InviteAppEnabilityChanged is raised only when the result actually changes. Dispose unsubscribes
 * from the repository.
 */
using Core.BrokerConfiguration;
using Core.Container;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Parameters;

namespace Mobile.Domain.Invite;

[Export(InstanceKind.Singleton, typeof(IInviteAppEnabilityProvider))]
public class InviteAppEnabilityProvider: IInviteAppEnabilityProvider
{
    private readonly IBrokerConfigurationRepository _brokerConfigurationRepository;
    private readonly IBuildConfiguration _buildConfiguration;

    public InviteAppEnabilityProvider(IBrokerConfigurationRepository brokerConfigurationRepository, IBuildConfiguration buildConfiguration)
    {
        _brokerConfigurationRepository = brokerConfigurationRepository;
        _buildConfiguration = buildConfiguration;
        _brokerConfigurationRepository.CurrentBrokerConfigurationChanged += CheckIfInviteAppEnabilityChanged;

        IsInviteAppEnabled = CalculateInviteAppEnability();
    }

    public bool IsInviteAppEnabled { get; private set; }

    public event Action InviteAppEnabilityChanged;

    private bool CalculateInviteAppEnability()
    {
        // The && short-circuits, so the broker configuration is not read at all for the
        // CrossBrokerTandC build type.
        return _buildConfiguration.CrossBrokerType != CrossBrokerType.CrossBrokerTandC && IsInviteAppEnabledForBroker();
        
        bool IsInviteAppEnabledForBroker() => _brokerConfigurationRepository.CurrentBrokerConfiguration.IsInviteAppEnabled;
    }
    
    private void CheckIfInviteAppEnabilityChanged()
    {
        var newEnability = CalculateInviteAppEnability();

        // An unchanged result raises no event, so subscribers only react to real transitions.
        if (IsInviteAppEnabled == newEnability)
            return;

        IsInviteAppEnabled = newEnability;
        InviteAppEnabilityChanged?.Invoke();
    }
    
    public void Dispose()
    {
        _brokerConfigurationRepository.CurrentBrokerConfigurationChanged -= CheckIfInviteAppEnabilityChanged;
    }
}
