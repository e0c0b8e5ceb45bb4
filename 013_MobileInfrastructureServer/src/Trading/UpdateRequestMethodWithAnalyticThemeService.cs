using Mobile.Domain.Application.Themes;

namespace Mobile.Infrastructure.Server.Trading
{
    /// <summary>
    /// Appends the app's current theme to the method name that a trade request carries, so the
    /// server's analytics see from which theme a trade was made: "Method (dark)". Themes without an
    /// analytic name (Slate) are written by their enum name in lower case.
    /// </summary>
    public static class UpdateRequestMethodWithAnalyticThemeService
    {
        public static string AddTheme(string methodName, IThemeProvider themeProvider)
        {
            if (themeProvider == null)
            {
                return methodName;
            }

            var theme = themeProvider.MainThreadTheme;
            var themeName = theme is Theme.Light or Theme.Dark ? theme.ToAnalyticString() : theme.ToString().ToLowerInvariant();
            return string.IsNullOrEmpty(methodName) ? themeName : $"{methodName} ({themeName})";
        }
    }
}
