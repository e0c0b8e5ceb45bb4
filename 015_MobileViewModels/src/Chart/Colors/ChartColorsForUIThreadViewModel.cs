/*
 * Keeps a chart color configuration matched to the UI-thread theme and notifies bindings when it
 * changes. The constructor reads the current theme, fetches that theme's configuration and
 * subscribes to theme and color changes. A theme change swaps the configuration and moves the
 * color subscription to the new one. Dispose removes both subscriptions.
 */
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Extensions;
using Core.Tools.Threading.Asserts;
using Mobile.Domain.Application.Themes;
using Mobile.Domain.TestInstrumentation;
using System.ComponentModel;

namespace Mobile.ViewModels.Chart.Colors;

[Export(InstanceKind.DefaultNewForResolvingLifetime, typeof(IChartColorsForUIThreadViewModelDisposable))]
public sealed class ChartColorsForUIThreadViewModel : MemoryTrackingObject,
                                                      IChartColorsForUIThreadViewModelDisposable
{
    public ChartColorsForUIThreadViewModel(IColorConfigurationProvider configurationProvider, IThemeProvider themeProvider)
    {
        _configurationProvider = configurationProvider;
        _themeProvider = themeProvider;

        Theme = _themeProvider.UIThreadTheme;
        Configuration = _configurationProvider.GetConfiguration(Theme);

        _themeProvider.UIThreadThemeChanged += UpdateConfiguration;
        Configuration.ColorsChanged += RaisePropertiesChanged;
    }

    public event PropertyChangedEventHandler? PropertyChanged;

    public IChartColorConfiguration Configuration { get; private set; }
    public Theme Theme { get; private set; }

    private void UpdateConfiguration()
    {
        ThreadAssert.IsUI();
        // Detach from the old configuration before replacing it, so its later color changes no
        // longer raise events here.
        Configuration.ColorsChanged -= RaisePropertiesChanged;

        var theme = _themeProvider.UIThreadTheme;
        Configuration = _configurationProvider.GetConfiguration(theme);
        Theme = theme;
        Configuration.ColorsChanged += RaisePropertiesChanged;

        // Raised only after both properties are set, so listeners read the new theme and
        // configuration together.
        RaisePropertiesChanged();
    }

    private void RaisePropertiesChanged()
        => PropertyChanged.Raise(this, new PropertyChangedEventArgs(null));

    public void Dispose()
    {
        ThreadAssert.IsUI();
        // A second call logs an error and returns without unsubscribing again.
        if (_isDisposed)
        {
            _logger.DevError("This view-model can be disposed only from place where it is created");
            return;
        }

        _isDisposed = true;

        _themeProvider.UIThreadThemeChanged -= UpdateConfiguration;
        // Configuration is the latest one here, because UpdateConfiguration moved the subscription
        // to it.
        Configuration.ColorsChanged -= RaisePropertiesChanged;
    }
    private bool _isDisposed;

    private readonly IColorConfigurationProvider _configurationProvider;
    private readonly IThemeProvider _themeProvider;
    private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(ChartColorsForUIThreadViewModel));
}
