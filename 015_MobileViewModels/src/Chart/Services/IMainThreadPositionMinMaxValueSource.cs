/*
 * Per-dependency value source whose value is a nullable MinMax for positions.
 */
using Mobile.Domain.Trading.Positions;
using Mobile.ViewModels.Chart.Context;
using System.Linq;
using Mobile.Domain.ValueSources;

namespace Mobile.ViewModels.Chart.Services;

public interface IMainThreadPositionMinMaxValueSource : IValueSourcePerDependency<MinMax?>
{
}
