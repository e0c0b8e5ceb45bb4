/*
 * Exports the light-theme chart color persistence service. All reading and saving comes from the
 * base class; this type only fixes the theme to Theme.Light, so light-theme overrides are kept in
 * their own entry.
 */
using Core.Container;
using Mobile.Domain.Application.Themes;
using Mobile.Domain.Persistence;

namespace Mobile.ViewModels.Chart.Colors.Persistence;

[Export( typeof( ILightThemeChartColorsPersistenceService ) )]
public class LightThemeChartColorsPersistenceService : ChartColorsPersistenceServiceBase,
                                                       ILightThemeChartColorsPersistenceService
{
    public LightThemeChartColorsPersistenceService( ChartColorsPerThemeMemento chartColorsPerThemeMemento,
                                                    IPersistenceService        persistenceService )
        : base( chartColorsPerThemeMemento,
                persistenceService,
                Theme.Light )
    {
    }
}
