using Core.Protobuf.JavaMirror.Messages;
using Mobile.Domain.CId.Authentication;
using Mobile.Infrastructure.Server.Repositories.Positions;

namespace Mobile.Infrastructure.Repositories.Copy.Loaders
{
    /// <summary>
    /// The open positions of one follower's account (its trader login on its plant).
    /// </summary>
    public sealed class CopyFollowerPositionLoader : CopyPositionLoaderBase<ProtoCHCtidTraderAccountPositionListRes>
    {
        public CopyFollowerPositionLoader(long traderLogin, string plantId, ICIdCommunicator cIdCommunicator, IProtoCHPositionTranslator translator)
            : base(new ProtoCHCtidTraderAccountPositionListReq { TraderLogin = traderLogin, PlantId = plantId }, response => response.Position, cIdCommunicator, translator)
        {
        }
    }
}
