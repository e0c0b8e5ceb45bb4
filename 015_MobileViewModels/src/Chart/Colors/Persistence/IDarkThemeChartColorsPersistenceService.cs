/*
 * A marker that lets dark theme chart colors be persisted separately from light theme colors.
 */
using Core.Container;
using Mobile.Domain.Application.Themes;
using Mobile.Domain.Chart;
using Mobile.Domain.Persistence;

namespace Mobile.ViewModels.Chart.Colors.Persistence;

public interface IDarkThemeChartColorsPersistenceService : IChartColorsPersistenceService
{
}
