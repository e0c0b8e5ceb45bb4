/*
 * A marker that lets light theme chart colors be persisted separately from dark theme colors.
 */
using Core.Container;
using Mobile.Domain.Application.Themes;
using Mobile.Domain.Persistence;

namespace Mobile.ViewModels.Chart.Colors.Persistence;

public interface ILightThemeChartColorsPersistenceService : IChartColorsPersistenceService
{
}
