/*
 * Loads sponsor information with no arguments but a public cancellation token, returning a result
 * wrapper, and reports ready status.
 */
using System.Threading.Tasks;
using Core.Tools.Cancellation;
using Core.Tools.Tasks;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Social;

namespace Mobile.Infrastructure.Server.Repositories.Social.InviteLinks
{
	public interface IMySponsorLoader : IReadyStatusProvider
	{
		Task<Result<ISponsorInfo>> LoadAsync(IPublicCancellationToken publicCancellationToken);
	}
}
