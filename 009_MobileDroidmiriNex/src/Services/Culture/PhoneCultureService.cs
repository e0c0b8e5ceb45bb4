/*
 * Compares the language and layout direction the user selected with what Android is currently
 * using, reading the app, system and main activity configurations. Each check returns true when
 * they differ. The main activity provider is resolved lazily, only when the direction check runs.
 */
using Android.OS;
using Mobile.Droid.miriNex.Infrastructure.App;
using Mobile.Droid.miriNex.Services.MainActivity;
using Mobile.Droid.Infrastructure.Services.Culture;
using System;
using System.Globalization;
using Application = Android.App.Application;

namespace Mobile.Droid.miriNex.Services.Culture;

public class PhoneCultureService : IPhoneCultureService
{
    private readonly Lazy<IMainThreadMainActivityProvider> _mainThreadMainActivityProvider;

    public PhoneCultureService(Lazy<IMainThreadMainActivityProvider> mainThreadMainActivityProvider)
    {
        _mainThreadMainActivityProvider = mainThreadMainActivityProvider;
    }

    public bool CheckIfAppHasDifferentLanguageInUIThread(string userSelectedLanguage)
    {
        var appConfiguration = Application.Context.Resources?.Configuration;
        var systemConfiguration = Android.Content.Res.Resources.System?.Configuration;

        // Without both configurations the languages cannot be compared, so this reports no
        // difference.
        if (appConfiguration == null || systemConfiguration == null)
        {
            return false;
        }

        var appLocale = GetLocale(appConfiguration);
        var systemLocale = GetLocale(systemConfiguration);

        // Example: system 'en', user 'en', app 'de' gives true. With system 'en', user 'fr' and
        // app 'fr' the result is false, because the app already matches the selection.
        return systemLocale?.Language == userSelectedLanguage ? appLocale?.Language != systemLocale?.Language : appLocale?.Language != userSelectedLanguage;
    }

    public bool CheckIfMainActivityHasDifferentLanguageDirectionInMainThread(string userSelectedLanguage)
    {
        var activityConfiguration = _mainThreadMainActivityProvider.Value.MainActivity?.Resources?.Configuration;

        // When there is no activity configuration, the result is treated as a mismatch and true is
        // returned.
        if (activityConfiguration == null)
        {
            return true;
        }

        // Example: 'ar' is right-to-left, so an activity laid out left-to-right makes this return
        // true.
        var userSelectedCultureInfo = new CultureInfo(userSelectedLanguage);

        var appLayoutIsRtl = userSelectedCultureInfo.TextInfo.IsRightToLeft;
        var activityLayoutIsRtl = activityConfiguration.LayoutDirection == Android.Views.LayoutDirection.Rtl;

        return appLayoutIsRtl != activityLayoutIsRtl;
    }

    private static Java.Util.Locale GetLocale(Android.Content.Res.Configuration configuration)
    {
        // Before Android N, Configuration holds a single Locale; from N on, the first entry of the
        // locale list is used.
        if (Build.VERSION.SdkInt < BuildVersionCodes.N)
        {
            return configuration.Locale;
        }

        var locales = configuration.Locales;
        var appLocale = locales.Get(0);
        return appLocale;
    }
}
