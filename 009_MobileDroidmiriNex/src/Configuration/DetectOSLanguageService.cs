/*
 * Returns the two-letter ISO language code of the operating system's installed UI culture, such as
 * "en".
 */
using Mobile.Infrastructure.Configuration;
using System.Globalization;

namespace Mobile.Droid.miriNex.Configuration;

public class DetectOSLanguageService : IDetectOSLanguageService
{
    public string Get2LettersISOLanguageName() => CultureInfo.InstalledUICulture.TwoLetterISOLanguageName;
}
