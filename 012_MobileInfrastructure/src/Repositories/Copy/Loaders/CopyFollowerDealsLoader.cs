/*
 * Loads one follower's copy deals by giving the shared deals loader a deal list request for that
 * follower's account.
 */
using Core.Protobuf.JavaMirror.Messages;
using Mobile.Domain.CId.Authentication;
using Mobile.Domain.Copy.Followers;
using Mobile.Infrastructure.Server.Repositories.Copy.History;

namespace Mobile.Infrastructure.Repositories.Copy.Loaders
{
    /// <summary>
    /// The deals of one follower's account (its trader login on its plant).
    /// </summary>
    public sealed class CopyFollowerDealsLoader : CopyDealsLoaderBase<ProtoJMTraderAccountDealListRes>
    {
        /// <summary>
        /// The request is built once from the follower's trader login and plant id, and the base
        /// loader reads the response's Deal list.
        /// </summary>
        public CopyFollowerDealsLoader(IFollower follower, ICIdCommunicator cIdCommunicator, ICopyDealTranslator translator)
            : base(new ProtoJMTraderAccountDealListReq { TraderLogin = follower.TraderLogin, PlantId = follower.PlantId }, response => response.Deal, cIdCommunicator, translator)
        {
        }
    }
}
