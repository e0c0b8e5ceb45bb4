using System;
using Core.Container;
using Core.Tools.Extensions;
using Core.Tools.Threading.Dispatcher;
using Mobile.Domain.Application.Themes;

namespace Mobile.Infrastructure.Application.Themes
{
    /// <summary>
    /// Holds the theme the UI shows. The platform reports it on the UI thread through
    /// SetUIThreadTheme (at start and whenever the device switches between light and dark); the
    /// UI-thread theme changes at once and the main-thread theme follows on the main thread. Light
    /// is used until the platform reports a theme. There is no background case on this platform, so
    /// MainThreadThemeChangedExceptIOSAppIsInBackground is raised with every main-thread change.
    /// </summary>
    [Export(InstanceKind.Singleton, typeof(IThemeProvider), typeof(ThemeProvider))]
    public sealed class ThemeProvider : IThemeProvider
    {
        private readonly IMainThreadDispatcher _mainThreadDispatcher;
        private volatile int _uiThreadTheme;
        private volatile int _mainThreadTheme;

        public ThemeProvider(IMainThreadDispatcher mainThreadDispatcher)
        {
            _mainThreadDispatcher = mainThreadDispatcher;
        }

        public Theme UIThreadTheme => (Theme)_uiThreadTheme;

        public Theme MainThreadTheme => (Theme)_mainThreadTheme;

        public event Action MainThreadThemeChanged;

        public event Action MainThreadThemeChangedExceptIOSAppIsInBackground;

        public event Action UIThreadThemeChanged;

        /// <summary>
        /// Called by the platform on the UI thread. A theme equal to the current one changes nothing.
        /// </summary>
        public void SetUIThreadTheme(Theme theme)
        {
            if (UIThreadTheme == theme)
            {
                return;
            }

            _uiThreadTheme = (int)theme;
            UIThreadThemeChanged.Raise();
            _mainThreadDispatcher.ExecuteAsync(() => SetMainThreadTheme(theme), "ThemeProvider.SetMainThreadTheme");
        }

        private void SetMainThreadTheme(Theme theme)
        {
            if (MainThreadTheme == theme)
            {
                return;
            }

            _mainThreadTheme = (int)theme;
            MainThreadThemeChanged.Raise();
            MainThreadThemeChangedExceptIOSAppIsInBackground.Raise();
        }
    }
}
