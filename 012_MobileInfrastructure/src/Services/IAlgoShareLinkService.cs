/*
 * Shares an algorithm, identified by its int id, asynchronously.
 */
using System.Threading.Tasks;

namespace Mobile.Infrastructure.Services
{
    public interface IAlgoShareLinkService
    {
        Task Share(int algorithmId);
    }
}
