/*
 * Registered as a singleton that holds only the build configuration, so every Initialize call
 * writes the same RequestClientId into the request it is given.
 */
using Core.Container;
using Core.Protobuf.CId.Messages;
using Mobile.Domain.Application.Configuration;

namespace Mobile.Infrastructure.Connection
{
    /// <summary>
    /// Fills the client id of an Elronex request from the build's Elronex broker info.
    /// </summary>
    [Export(InstanceKind.Singleton, typeof(IElronexRequestWithClientIdInitializationService))]
    public class ElronexRequestWithClientIdInitializationService : IElronexRequestWithClientIdInitializationService
    {
        private readonly IBuildConfiguration _buildConfiguration;

        public ElronexRequestWithClientIdInitializationService(IBuildConfiguration buildConfiguration)
        {
            _buildConfiguration = buildConfiguration;
        }

        public void Initialize(IElronexRequestWithClientId request)
        {
            // Overwrites any client id already on the request, and reads the value on each call
            // instead of caching it.
            request.ClientId = _buildConfiguration.ElronexBrokerInfo.RequestClientId;
        }
    }
}
