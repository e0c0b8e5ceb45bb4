/*
 * Loads a partner id for a nickname: one call starts a load without a token, the other tries it
 * with cancellation and reports success as a bool.
 */
using Core.Tools.Cancellation;
using Mobile.Domain.Application.Ready;
using System.Threading.Tasks;

namespace Mobile.Infrastructure.Server.Repositories.Social.InviteLinks
{
    public interface IPartnerIdLoader : IReadyStatusProviderExtended
    {
        Task StartLoadPartnerIdAsync(string nickname);
        Task<bool> TryLoadPartnerIdAsync(string nickname, IPublicCancellationToken cancellationToken);
    }
}
