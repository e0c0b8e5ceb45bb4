/*
 * Exposes a fixed agent string made of a literal prefix and the platform name supplied by
 * IPlatformNameProvider.
 */
using Core.Container;
using Mobile.Infrastructure.Server.Connection.CId.Authentication.Protobuf;
using Mobile.Infrastructure.Server.Services;

namespace Mobile.Infrastructure.CId
{
    [Export(typeof(ICIdProtoClientAgentProvider))]
    public class CIdProtoClientAgentProvider : ICIdProtoClientAgentProvider
    {
        public CIdProtoClientAgentProvider(IPlatformNameProvider platformNameProvider)
        {
            // The platform name is read once here, so the get-only AgentString keeps that value
            // for the life of the instance.
            AgentString = "cTrader Xamarin " + platformNameProvider.Name;
        }

        public string AgentString { get; }
    }
}
