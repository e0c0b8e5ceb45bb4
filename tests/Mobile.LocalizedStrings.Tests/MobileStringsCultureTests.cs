using System.Globalization;
using Mobile.LocalizedStrings;

namespace Mobile.LocalizedStrings.Tests;

public class MobileStringsCultureTests
{
    [Fact]
    public void Strings_follow_the_culture_and_fall_back_to_English()
    {
        var previous = MobileStrings.Culture;
        try
        {
            MobileStrings.Culture = new CultureInfo("en-US");
            Assert.Equal("Buy", MobileStrings.Buy);
            Assert.Equal("Forgot Password?", MobileStrings.ForgotPassword);

            // The culture the app applies is "ru-RU"; its lookups go to the "ru" satellite.
            MobileStrings.Culture = new CultureInfo("ru-RU");
            Assert.Equal("Купить", MobileStrings.Buy);
            Assert.Equal("Forgot Password?", MobileStrings.ForgotPassword);
        }
        finally
        {
            MobileStrings.Culture = previous;
        }
    }
}
