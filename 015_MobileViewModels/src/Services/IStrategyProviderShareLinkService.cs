/*
 * Shares a strategy provider asynchronously.
 */
using System.Threading.Tasks;
using Mobile.Domain.Copy.StrategyProviders;

namespace Mobile.ViewModels.Services
{
    public interface IStrategyProviderShareLinkService
    {
        Task Share(IStrategyProvider strategyProvider);
    }
}
