/*
 * Finds an algorithm the user has access to whose local title equals the given title. It first
 * fetches the access list, then searches those ids, and returns the first match's inner info. Null
 * comes back on cancellation, on a failed request, on an empty access list, or when no title
 * matches.
 */
using System.Linq;
using System.Threading.Tasks;
using Core.Container;
using Core.Protobuf.Social;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.CId.Authentication;
using Mobile.Domain.Extensions;

namespace Mobile.Infrastructure.Algo;

[Export(InstanceKind.Singleton, typeof(IAlgoFinder))]
public class AlgoFinder : IAlgoFinder
{
    private readonly ICIdCommunicator _cIdCommunicator;

    public AlgoFinder(ICIdCommunicator cIdCommunicator)
    {
        _cIdCommunicator = cIdCommunicator;
    }

    public async Task<ProtoSLUpdatableAlgoInfo?> FindMatchingAlgorithmOnSocialOrReturnDefaultAsync(string algoTitle,
        IPublicCancellationToken cancellationToken)
    {
        if (cancellationToken.IsCanceled)
            return null;

        await _cIdCommunicator.ReadyAsync(cancellationToken);
        var algorithmListRequestResult = await _cIdCommunicator.SendRequestAsTask<ProtoSLAlgoAccessListRes>(new ProtoSLAlgoAccessListReq(), cancellationToken);
        // An empty access list returns early, so no search is sent with zero ids.
        if (cancellationToken.IsCanceled || !algorithmListRequestResult.Succeed || !algorithmListRequestResult.Response!.Access.Any())
            return null;
        // Duplicate ids across access entries collapse: entries 5, 5, 9 give [5, 9].
        long[] algorithmIdCollection = algorithmListRequestResult.Response.Access.Select(x => x.AlgorithmId).Distinct().ToArray();
        var request = new ProtoSLAlgoSearchReq
        {
            AlgorithmId = algorithmIdCollection
        };
        
        // Readiness is awaited again because the communicator may have changed state after the
        // first request.
        await _cIdCommunicator.ReadyAsync(cancellationToken);
        var matchingAlgorithmsRequestResult = await _cIdCommunicator.SendRequestAsTask<ProtoSLAlgoSearchRes>(request, cancellationToken);
        if (cancellationToken.IsCanceled || !matchingAlgorithmsRequestResult.Succeed)
            return null;
        // Exact, case-sensitive title equality is used. If several algorithms share the title, the
        // first in response order wins.
        return matchingAlgorithmsRequestResult.Response!.AlgoInfo.FirstOrDefault(x => x.AlgoInfo.LocalTitle == algoTitle)?.AlgoInfo;
    }
}
