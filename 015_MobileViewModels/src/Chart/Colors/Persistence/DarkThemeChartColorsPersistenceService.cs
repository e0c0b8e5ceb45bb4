/*
 * Exports the dark-theme chart color persistence service. All reading and saving comes from the
 * base class; this type only fixes the theme to Theme.Dark, so dark-theme overrides are kept in
 * their own entry, apart from the light ones.
 */
using Core.Container;
using Mobile.Domain.Application.Themes;
using Mobile.Domain.Chart;
using Mobile.Domain.Persistence;

namespace Mobile.ViewModels.Chart.Colors.Persistence;

[Export( typeof( IDarkThemeChartColorsPersistenceService ) )]
public class DarkThemeChartColorsPersistenceService : ChartColorsPersistenceServiceBase,
                                                      IDarkThemeChartColorsPersistenceService
{
    public DarkThemeChartColorsPersistenceService( ChartColorsPerThemeMemento chartColorsPerThemeMemento,
                                                   IPersistenceService        persistenceService )
        : base( chartColorsPerThemeMemento,
                persistenceService,
                Theme.Dark )
    {
    }
}
