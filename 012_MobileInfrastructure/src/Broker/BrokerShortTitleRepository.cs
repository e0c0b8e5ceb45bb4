using Core.Container;
using Core.Tools.Threading;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Parameters;
using Mobile.Domain.Repositories;

namespace Mobile.Infrastructure.Broker;

/// <summary>
/// A broker's title as its configuration names it, looked up by the immutable simplified name. Ready once
/// the configuration set holds any broker; each new set makes it ready again so titles are read anew.
/// </summary>
[Export(InstanceKind.Singleton, typeof(IBrokerShortTitleRepository))]
public sealed class BrokerShortTitleRepository : ReadyStatusProviderBase, IBrokerShortTitleRepository, IDisposable
{
    private readonly IBrokerConfigurationRepository _brokerConfigurationRepository;

    public BrokerShortTitleRepository(IBrokerConfigurationRepository brokerConfigurationRepository)
        : base(ThreadKind.Any)
    {
        _brokerConfigurationRepository = brokerConfigurationRepository;
        _brokerConfigurationRepository.SetChanged += OnSetChanged;
        IsReady = _brokerConfigurationRepository.Set?.Count > 0;
    }

    public string GetTitle(string immutableSimplifiedBrokerName)
    {
        if (immutableSimplifiedBrokerName == null)
            return null;

        var set = _brokerConfigurationRepository.Set;
        return set != null && set.TryGetValue(immutableSimplifiedBrokerName, out var configuration) ? configuration.Name : null;
    }

    private void OnSetChanged()
    {
        IsReady = false;
        IsReady = _brokerConfigurationRepository.Set?.Count > 0;
    }

    public void Dispose()
    {
        _brokerConfigurationRepository.SetChanged -= OnSetChanged;
    }
}
