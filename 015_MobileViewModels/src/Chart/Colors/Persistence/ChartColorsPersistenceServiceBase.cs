/*
 * Reads and writes chart color overrides for one theme, working directly on that theme's entry
 * inside the shared per-theme memento. The constructor picks or creates that entry. SaveColor
 * replaces one parameter's color and then asks the persistence service to save the whole per-theme
 * memento by its type. GetColor returns null for a parameter never saved, so callers can tell "no
 * override" apart from a stored color.
 */
using Core.Tools.System;
using Mobile.Domain.Chart;
using Mobile.Domain.Extensions;
using Mobile.Domain.Persistence;

namespace Mobile.ViewModels.Chart.Colors.Persistence;

public class ChartColorsPersistenceServiceBase : IChartColorsPersistenceService
{
    public ChartColorsPersistenceServiceBase( ChartColorsPerThemeMemento chartColorsPerThemeMemento,
                                              IPersistenceService        persistenceService,
                                              Domain.Application.Themes.Theme theme )
    {
        _persistenceService = persistenceService;

        // Creates the theme entry on first use and mutates the shared memento in place, so the
        // later lookup cannot miss.
        if (!chartColorsPerThemeMemento.ChartColorsPerTheme.ContainsKey(theme))
            chartColorsPerThemeMemento.ChartColorsPerTheme[theme] = new ChartColorsMemento();
        _themeChartColorsMemento    = chartColorsPerThemeMemento.ChartColorsPerTheme[theme];
    }

    public void SaveColor( ChartColorParameter parameter,
                           Argb                color )
    {
        _themeChartColorsMemento.ChartColors[parameter] = color.ToColorMemento();
        SaveMemento();
    }

    public Argb? GetColor( ChartColorParameter parameter )
    {
        if (_themeChartColorsMemento.ChartColors.TryGetValue( parameter, out var colorMemento ))
            return colorMemento.ToArgb();

        return null;
    }

    private void SaveMemento()
    {
        _persistenceService.SaveMementoByTypeAsync( typeof( ChartColorsPerThemeMemento ) );
    }

    private readonly IPersistenceService     _persistenceService;
    private readonly ChartColorsMemento      _themeChartColorsMemento;
}
