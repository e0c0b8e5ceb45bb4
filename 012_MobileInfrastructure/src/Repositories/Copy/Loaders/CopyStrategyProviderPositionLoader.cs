/*
 * Loads the open positions of one strategy provider through CopyPositionLoaderBase. It gives the
 * base a list request built from a bare provider id, a selector that takes the positions out of
 * the response, the communicator and the position translator.
 */
using Core.Container;
using Core.Protobuf.JavaMirror.Messages;
using Mobile.Domain.CId.Authentication;
using Mobile.Domain.Copy.Positions;
using Mobile.Infrastructure.Server.Repositories.Positions;

namespace Mobile.Infrastructure.Repositories.Copy.Loaders
{
    /// <summary>
    /// The open positions of one strategy provider.
    /// </summary>
    [Export(InstanceKind.PerDependency, typeof(ICopyPositionLoader))]
    public sealed class CopyStrategyProviderPositionLoader : CopyPositionLoaderBase<ProtoCHStrategyProviderPositionListRes>
    {
        public CopyStrategyProviderPositionLoader(long strategyProviderId, ICIdCommunicator cIdCommunicator, IProtoCHPositionTranslator translator)
            : base(new ProtoCHStrategyProviderPositionListReq { StrategyProviderId = strategyProviderId }, response => response.Position, cIdCommunicator, translator)
        {
        }
    }
}
