/*
 * Loads algo descriptions from the CId service for sponsor flows, either one by id or the
 * logged-in user's list. Both methods wait for the communicator to be ready, send a
 * ProtoSLAlgoSearchReq, and return Fail on cancellation or on an unsuccessful result. Successful
 * protobuf records are converted through IAlgoInfoTranslator. The by-id path also rejects an
 * algorithm that is not available for invitees. The list path asks the server for that filter
 * instead.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Core.Container;
using Core.Protobuf.Social;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Mobile.Domain.Algo;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.CId.Authentication;
using Mobile.Domain.Connection;
using Mobile.Domain.Extensions;
using Mobile.Domain.TryResult;

namespace Mobile.Infrastructure.Algo;

[Export(InstanceKind.Singleton, typeof(IAlgoInfosLoader))]
public class AlgoInfosLoader : IAlgoInfosLoader
{
    private readonly IAlgoInfoTranslator _algoInfoTranslator;
    private readonly ICIdCommunicator _cIdCommunicator;
    private readonly ICIdLoggedInUserService _cIdLoggedInUserService;

    public AlgoInfosLoader(ICIdCommunicator cIdCommunicator, ICIdLoggedInUserService cIdLoggedInUserService,
        IAlgoInfoTranslator algoInfoTranslator)
    {
        _cIdCommunicator = cIdCommunicator;
        _cIdLoggedInUserService = cIdLoggedInUserService;
        _algoInfoTranslator = algoInfoTranslator;
    }

    public async Task<TryResult<AlgoInfo>> LoadByIdForSponsorAsync(long id,
        IPublicCancellationToken cancellationToken)
    {
        await _cIdCommunicator.ReadyAsync(cancellationToken).HandleCancellation();
        // Cancellation is checked after each awaited step and turned into a Fail result rather
        // than thrown.
        if (cancellationToken.IsCanceled)
            return TryResult.Fail<AlgoInfo>();
        
        var protoAlgoInfoRequest = new ProtoSLAlgoSearchReq
        {
            AlgorithmId = new[] {id}
        };
        
        var requestResult = await _cIdCommunicator.SendRequestAsTask<ProtoSLAlgoSearchRes>(protoAlgoInfoRequest, cancellationToken).HandleCancellation();
        if (cancellationToken.IsCanceled)
            return TryResult.Fail<AlgoInfo>();
        
        // The null-conditional check treats a null result the same as an unsuccessful one.
        if (requestResult?.Succeed != true)
            return TryResult.Fail<AlgoInfo>();

        // Only the first returned entry is considered for the requested id.
        var protoAlgoInfo = requestResult.Response!.AlgoInfo.FirstOrDefault();
        var protoAlgoInfoData = protoAlgoInfo?.AlgoInfo;
        // A found algorithm that is not available for invitees is reported as a failure, the same
        // as not found.
        if (protoAlgoInfoData == null || !protoAlgoInfoData.AvailableForInvitees)
            return TryResult.Fail<AlgoInfo>();

        return _algoInfoTranslator.Translate(protoAlgoInfo!).ToTryResult();
    }

    public async Task<TryResult<IReadOnlyCollection<AlgoInfo>>> LoadListByNicknameForSponsorAsync(
        IPublicCancellationToken cancellationToken)
    {
        await _cIdCommunicator.ReadyAsync(cancellationToken).HandleCancellation();
        if (cancellationToken.IsCanceled)
            return TryResult.Fail<IReadOnlyCollection<AlgoInfo>>();

        // Filtering by owner and invitee availability is left to the server; no local check
        // follows.
        var protoAlgoSearchReq = new ProtoSLAlgoSearchReq
        {
            UserId = _cIdLoggedInUserService.LoggedInUser.UserId,
            AvailableForInvitees = true
        };
        
        var requestResult = await _cIdCommunicator.SendRequestAsTask<ProtoSLAlgoSearchRes>(protoAlgoSearchReq, cancellationToken).HandleCancellation();
        if (cancellationToken.IsCanceled)
            return TryResult.Fail<IReadOnlyCollection<AlgoInfo>>();
        
        if (requestResult?.Succeed != true)
            return TryResult.Fail<IReadOnlyCollection<AlgoInfo>>();

        // An empty response yields a successful empty collection, not a failure.
        return requestResult.Response!.AlgoInfo.Select(proto => _algoInfoTranslator.Translate(proto)).ToArray()
            .ToTryResult<IReadOnlyCollection<AlgoInfo>>();
    }
}
