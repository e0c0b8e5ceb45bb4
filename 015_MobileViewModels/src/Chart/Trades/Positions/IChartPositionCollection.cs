/*
 * Disposable wrapper that exposes positions as repository items; the collection view model
 * rebuilds its list when these items change.
 */
using Core.Container;
using Core.Tools.Threading.Asserts;
using Mobile.Domain.Repositories.Collections.Filtering;
using Mobile.Domain.Repositories.Collections;
using Mobile.Domain.Trading.Positions;

namespace Mobile.ViewModels.Chart.Trades.Positions;

public interface IChartPositionCollection : IDisposable
{
    IRepositoryItems<IPosition> Items { get; }
}
