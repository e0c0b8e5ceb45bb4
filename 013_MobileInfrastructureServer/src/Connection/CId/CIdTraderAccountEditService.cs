/*
 * Sends CId requests that rename a trader account or flip its hidden flag. Each request is built
 * from the account's CtidTraderAccountId, and the communicator's task is returned as is. Readiness
 * comes from the base wrapper, which is built on the same communicator.
 */
using System.Threading.Tasks;
using Core.Container;
using Core.Protobuf.CId.Messages;
using Core.Tools.Cancellation;
using Mobile.Domain.Account;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.CId.Account;
using Mobile.Domain.CId.Authentication;
using Mobile.Domain.Connection.Tasks;

namespace Mobile.Infrastructure.Server.Connection.CId;

[Export(typeof(ICIdTraderAccountEditService))]
public class CIdTraderAccountEditService : ReadyStatusWrapper, ICIdTraderAccountEditService
{
    private readonly ICIdCommunicator _cIdCommunicator;

    public CIdTraderAccountEditService(ICIdCommunicator cIdCommunicator) : base(cIdCommunicator)
    {
        _cIdCommunicator = cIdCommunicator;
    }

    public Task UpdateAccountNameAsync(ICIdTraderAccount cIdTraderAccount, string accountName, IPublicCancellationToken cancellationToken)
    {
        var request = new ProtoCIDSetCtidTraderAccountNameReq
        {
            CtidTraderAccountId = cIdTraderAccount.CtidTraderAccountId,
            AccountName = accountName,
        };

        return _cIdCommunicator.SendRequestAsTask<ProtoCIDSetCtidTraderAccountNameRes>(request, cancellationToken);
    }

    /// <summary>
    /// The requested value is the negation of the account's current IsHidden, so an account with
    /// IsHidden false is sent IsHidden true. This method does not change the local account object.
    /// </summary>
    public Task ToggleIsHiddenAsync(ICIdTraderAccount cIdTraderAccount, IPublicCancellationToken cancellationToken)
    {
        var request = new ProtoCIDHideCtidTraderAccountReq
        {
            CtidTraderAccountId = cIdTraderAccount.CtidTraderAccountId,
            IsHidden = !cIdTraderAccount.IsHidden,
        };

        return _cIdCommunicator.SendRequestAsTask<ProtoCIDHideCtidTraderAccountRes>(request, cancellationToken);
    }
}
