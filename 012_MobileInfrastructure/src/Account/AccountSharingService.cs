/*
 * Sends share and revoke requests for a trader account over the CId connection, and shows an error
 * dialog when the server reports a failure. Revoking updates two shared lists before the request
 * is sent and undoes both updates if the response fails. While the call is in flight, readers of
 * those lists already see the account as revoked. Both public methods pass failed responses to one
 * helper that maps known error codes to localized messages.
 */
using System.Security;
using System.Threading.Tasks;
using Core.Container;
using Core.Protobuf.CId.Messages;
using Core.Tools.Cancellation;
using Mobile.Domain.Account;
using Mobile.Domain.CId.Account;
using Mobile.Domain.CId.Authentication;
using Mobile.Domain.Connection.Tasks;
using Mobile.Infrastructure.Extensions;
using Mobile.Infrastructure.Server.Account;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Services.Dialogs;
using Mobile.Domain.Application.Ready;

namespace Mobile.Infrastructure.Account;

[Export(InstanceKind.Shared, typeof(IAccountSharingService))]
public class AccountSharingService : ReadyStatusWrapper, IAccountSharingService
{
	private readonly ICIdCommunicator _cIdCommunicator;
	private readonly IDialogService _dialogService;
	private readonly IRejectedSharedAccountsService _rejectedSharedAccountsService;
	private readonly IRevokedByUserAccountIdsProvider _revokedByUserAccountIdsProvider;

	public AccountSharingService(ICIdCommunicator cIdCommunicator, IDialogService dialogService, IRevokedByUserAccountIdsProvider revokedByUserAccountIdsProvider, IRejectedSharedAccountsService rejectedSharedAccountsService)
		: base(cIdCommunicator)
	{
		_cIdCommunicator = cIdCommunicator;
		_dialogService = dialogService;
		_revokedByUserAccountIdsProvider = revokedByUserAccountIdsProvider;
		_rejectedSharedAccountsService = rejectedSharedAccountsService;
	}

	/// <summary>
	/// A failed response is reported only through the dialog, and the method still completes
	/// normally, so callers cannot tell success from failure by its result.
	/// </summary>
	public async Task ShareAccount(ICIdTraderAccount account, string shareWith, IPublicCancellationToken cancellationToken)
	{
		var request = new ProtoCHShareAccountAccessReq
		{
			CtidTraderAccountId = account.CtidTraderAccountId,
			ShareWith = shareWith
		};
		var result = await _cIdCommunicator.SendRequestAsTask<ProtoCHShareAccountAccessRes>(request, cancellationToken);
		if (result.Succeed)
		{
			return;
		}

		await ShowErrorDialogIfNeeded(result);
	}

	public async Task RevokeAccountAccess(ICIdTraderAccount account, IPublicCancellationToken cancellationToken)
	{
		var request = new ProtoCHRevokeSharedAccountAccessReq
		{
			CtidTraderAccountId = account.CtidTraderAccountId
		};
		// The account is recorded in both lists before the request goes out, so their readers
		// already treat it as revoked; a failed response removes it from both again below.
		_revokedByUserAccountIdsProvider.Ids.Add(account.CtidTraderAccountId);
		_rejectedSharedAccountsService.AddIfNeeded(account);
		var result = await _cIdCommunicator.SendRequestAsTask<ProtoCHRevokeSharedAccountAccessRes>(request, cancellationToken);
		if (result.Succeed)
		{
			return;
		}

		_revokedByUserAccountIdsProvider.Ids.Remove(account.CtidTraderAccountId);
		_rejectedSharedAccountsService.Remove(account);
		await ShowErrorDialogIfNeeded(result);
	}

	private async Task ShowErrorDialogIfNeeded<T>(RequestResult<T> result)
	{
		if (result.Succeed)
		{
			return;
		}

		// Known codes get a fixed localized text, and any other code falls back to the server's
		// own wording, so an unrecognized code shows result.Error.Description as the message.
		switch (result.Error.ErrorCode)
		{
			case "CH_CTID_TRADER_ACCOUNT_NOT_FOUND":
				await _dialogService.ShowDialogAsync(MobileStrings.Error, MobileStrings.AccountNotFound, MobileStrings.OK);
				break;
			case "CH_CTID_NOT_FOUND":
				await _dialogService.ShowDialogAsync(MobileStrings.Error, MobileStrings.NoUserFoundForThisEmailCTraderID, MobileStrings.OK);
				break;
			default:
				await _dialogService.ShowDialogAsync(MobileStrings.Error, result.Error.Description, MobileStrings.OK);
				break;
		}
	}
}
