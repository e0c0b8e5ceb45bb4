/*
 * Fetches image bytes by URI as a Task, and the result may be null.
 */
using Core.Tools.Cancellation;
using System.Threading.Tasks;

namespace Mobile.Domain.Repositories
{
    public interface IImageRepository
    {
        Task<byte[]?> GetImageAsync(string uri, IPublicCancellationToken cancellationToken);
    }
}
