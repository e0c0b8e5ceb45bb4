/*
 * Holds saved chart color overrides for every theme as a dictionary from theme to a per-theme
 * color memento, with a class map that stores it under the name "ChartColorsPerTheme".
 */
using Core.Mapper.Configuration;
using Mobile.Domain.Application.Themes;
using Mobile.Domain.Persistence;

namespace Mobile.ViewModels.Chart.Colors.Persistence;

public class ChartColorsPerThemeMemento : IRootMemento, IStorableMemento
{
    public Dictionary<Theme, ChartColorsMemento> ChartColorsPerTheme { get; internal set; } = [];
}

internal class ChartColorsPerThemeMementoMap : ClassMap<ChartColorsPerThemeMemento>
{
    public ChartColorsPerThemeMementoMap()
    {
        MapAsDictionary( "ChartColorsPerTheme",
                         t => t.ChartColorsPerTheme,
                         ( t, value ) => t.ChartColorsPerTheme = value );
    }
}
