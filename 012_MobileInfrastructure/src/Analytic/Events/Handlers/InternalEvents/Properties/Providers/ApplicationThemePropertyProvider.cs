/*
 * Yields one theme property from the theme provider's main-thread theme, read anew on each
 * enumeration.
 */
using Core.Container;
using Mobile.Domain.Application.Themes;

namespace Mobile.Infrastructure.Analytic.Events.Handlers.InternalEvents.Properties.Providers;

/// <summary>
/// The theme the app shows now.
/// </summary>
[Export(typeof(IApplicationThemePropertyProvider), InstanceKind.Singleton)]
public class ApplicationThemePropertyProvider : IApplicationThemePropertyProvider
{
    private readonly IThemeProvider _themeProvider;

    public ApplicationThemePropertyProvider(IThemeProvider themeProvider)
    {
        _themeProvider = themeProvider;
    }

    public IEnumerable<KeyValuePair<string, object>> GetProperties()
    {
        // The theme is converted with a ToAnalyticString extension, the same naming style used for
        // the other analytics values.
        yield return new("theme", _themeProvider.MainThreadTheme.ToAnalyticString());
    }
}
