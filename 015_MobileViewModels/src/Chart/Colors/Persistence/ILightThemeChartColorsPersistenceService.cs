using Mobile.Domain.Persistence;

namespace Mobile.ViewModels.Chart.Colors.Persistence;

public interface ILightThemeChartColorsPersistenceService : IChartColorsPersistenceService
{
}
