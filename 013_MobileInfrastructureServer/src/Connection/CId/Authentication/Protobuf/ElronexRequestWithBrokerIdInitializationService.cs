using Core.Container;
using Core.Protobuf.CId.Messages;
using Mobile.Domain.Application.Configuration;

namespace Mobile.Infrastructure.Server.Connection.CId.Authentication.Protobuf;

/// <summary>
/// Fills the broker id of an Elronex request from the build's Elronex broker info.
/// </summary>
[Export(InstanceKind.Singleton, typeof(IElronexRequestWithBrokerIdInitializationService))]
public class ElronexRequestWithBrokerIdInitializationService : IElronexRequestWithBrokerIdInitializationService
{
    private readonly IBuildConfiguration _buildConfiguration;

    public ElronexRequestWithBrokerIdInitializationService(IBuildConfiguration buildConfiguration)
    {
        _buildConfiguration = buildConfiguration;
    }

    public void Initialize(IElronexRequestWithBrokerId request)
    {
        request.BrokerId = _buildConfiguration.ElronexBrokerInfo.BrokerId;
    }
}
