/*
 * Loads the deal list of one strategy provider through CopyDealsLoaderBase. The constructor hands
 * the base four things: a list request keyed by the provider's id, a selector that takes the deals
 * out of the response, the communicator and the deal translator.
 */
using Core.Container;
using Core.Protobuf.JavaMirror.Messages;
using Mobile.Domain.CId.Authentication;
using Mobile.Domain.Copy.StrategyProviders;
using Mobile.Domain.Copy.StrategyProviders.History;
using Mobile.Infrastructure.Server.Repositories.Copy.History;

namespace Mobile.Infrastructure.Repositories.Copy.Loaders
{
    /// <summary>
    /// The deals of one strategy provider.
    /// </summary>
    [Export(InstanceKind.PerDependency, typeof(ICopyDealsLoader))]
    public sealed class CopyStrategyProviderDealsLoader : CopyDealsLoaderBase<ProtoJMStrategyProviderDealListRes>
    {
        public CopyStrategyProviderDealsLoader(IStrategyProvider strategyProvider, ICIdCommunicator cIdCommunicator, ICopyDealTranslator translator)
            : base(new ProtoJMStrategyProviderDealListReq { StrategyProviderId = strategyProvider.Id }, response => response.Deal, cIdCommunicator, translator)
        {
        }
    }
}
