using Core.Container;
using Core.Tools;
using Core.Tools.Threading.Dispatcher;
using Mobile.Domain.Localization;
using Mobile.Infrastructure.Localization;
using Mobile.Infrastructure.PlatformSpecificSettings;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Tests;

namespace Mobile.Infrastructure.Tests;

/// <summary>
/// The settings' language: the culture service that the General tab's language list applies, made by the program's
/// container over the Android settings storage (here a dictionary).
/// </summary>
public class SettingsLanguageTests
{
    [Fact]
    public void A_chosen_language_switches_the_strings_at_once_and_is_kept_for_the_next_start()
    {
        InfrastructureServices.MainThreadDispatcher ??= Stub.Of<IMainThreadDispatcher>();
        var storage = new SettingsStorage();
        var container = new ExportContainer([typeof(CurrentCultureService).Assembly]);
        container.RegisterInstance<IPlatformSpecificSettingsStorage>(storage);
        var previous = MobileStrings.Culture;
        try
        {
            container.Resolve<ICurrentCultureService>().ApplyCulture("ru-RU");

            Assert.Equal("Купить", MobileStrings.Buy);
            // Strings without a translation stay as they are.
            Assert.Equal("Forgot Password?", MobileStrings.ForgotPassword);
            var restarted = new CurrentCultureService(new Lazy<IPlatformSpecificSettingsStorage>(storage));
            Assert.True(restarted.WasValueSet);
            Assert.Equal("ru-RU", restarted.GetCurrentCultureName());
        }
        finally
        {
            MobileStrings.Culture = previous;
        }
    }

    private sealed class SettingsStorage : IPlatformSpecificSettingsStorage
    {
        private readonly Dictionary<string, object> _values = new();
        public string GetString(string key) => _values.GetValueOrDefault(key) as string;
        public void SetString(string key, string value) => _values[key] = value;
        public bool? GetBoolean(string key) => _values.GetValueOrDefault(key) as bool?;
        public void SetBoolean(string key, bool value) => _values[key] = value;
        public long? GetLong(string key) => _values.GetValueOrDefault(key) as long?;
        public void SetLong(string key, long value) => _values[key] = value;
        public DateTime? GetDateTime(string key) => _values.GetValueOrDefault(key) as DateTime?;
        public void SetDateTime(string key, DateTime? value) => _values[key] = value;
        public TimeSpan? GetTimeSpan(string key) => _values.GetValueOrDefault(key) as TimeSpan?;
        public void SetTimeSpan(string key, TimeSpan? value) => _values[key] = value;
    }
}
