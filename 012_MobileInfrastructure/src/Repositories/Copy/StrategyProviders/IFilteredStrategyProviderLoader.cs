/*
 * Joins the strategy provider loader contract and an extended ready status, adding no members.
 */
using Mobile.Domain.Application.Ready;

namespace Mobile.Infrastructure.Repositories.Copy.StrategyProviders;

public interface IFilteredStrategyProviderLoader : IReadyStatusProviderExtended, IStrategyProviderLoader
{
}
