/*
 * Declares two asynchronous edits of a trader account: one sets a new account name and one toggles
 * whether the account is hidden. Each takes the account itself and a cancellation token.
 */
using System.Threading.Tasks;
using Core.Protobuf.CId.Messages;
using Core.Tools.Cancellation;
using Mobile.Domain.Account;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.CId.Account;
using Mobile.Domain.CId.Authentication;
using Mobile.Domain.Connection.Tasks;

namespace Mobile.Infrastructure.Server.Connection.CId;

public interface ICIdTraderAccountEditService
{
    Task UpdateAccountNameAsync(ICIdTraderAccount cIdTraderAccount, string accountName, IPublicCancellationToken cancellationToken);

    Task ToggleIsHiddenAsync(ICIdTraderAccount cIdTraderAccount, IPublicCancellationToken cancellationToken);
}
