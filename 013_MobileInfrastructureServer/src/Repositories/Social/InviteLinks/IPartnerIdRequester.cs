/*
 * Requests the partner id string for a sponsor nickname as a result, cancellable through a public
 * token, with extended ready status.
 */
using System.Threading.Tasks;
using Core.Tools.Cancellation;
using Core.Tools.Tasks;
using Mobile.Domain.Application.Ready;

namespace Mobile.Infrastructure.Server.Repositories.Social.InviteLinks
{
    public interface IPartnerIdRequester : IReadyStatusProviderExtended
    {
        Task<Result<string>> RequestPartnerIdAsync(string sponsorNickName, IPublicCancellationToken publicCancellationToken);
    }
}
