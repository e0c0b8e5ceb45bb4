using System.Linq;
using Mobile.Domain.ValueSources;

namespace Mobile.ViewModels.Chart.Services;

public interface IMainThreadPositionMinMaxValueSource : IValueSourcePerDependency<MinMax?>
{
}
