/*
 * Requests sponsor information for a sponsor nickname and invite link, returning a result wrapper,
 * cancellable through a public token, and reports ready status.
 */
using System.Threading.Tasks;
using Core.Tools.Cancellation;
using Core.Tools.Tasks;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Social;

namespace Mobile.Infrastructure.Server.Repositories.Social.InviteLinks
{
	public interface IAttributeRequester : IReadyStatusProvider
	{
		Task<Result<ISponsorInfo>> RequestAttributeAsync(string sponsorNickName, string inviteLink, IPublicCancellationToken publicCancellationToken);
	}
}
