using System.Threading.Tasks;
using Core.Tools.Cancellation;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Symbols;

namespace Mobile.Domain.EconomicCalendar;
            
/// <summary>
/// IMainNewsInfoProvider
/// </summary>
public interface IMainNewsInfoProvider : IReadyStatusProviderExtended
{
    /// <summary>
    /// get main news info
    /// </summary>
    /// <param name="symbolModel"></param>
    /// <param name="cancellationToken"></param>
    /// <returns>main news info</returns>
    Task<IEconomicEventInfo> GetAsync(ISymbol symbolModel, IPublicCancellationToken cancellationToken);
}
