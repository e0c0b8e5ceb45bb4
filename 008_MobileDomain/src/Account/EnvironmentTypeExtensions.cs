/*
 * Maps an environment type to display or fixed text. Each method checks only for Demo, so every
 * other value yields the Live text.
 */
using Mobile.LocalizedStrings;

namespace Mobile.Domain.Account
{
    public static class EnvironmentTypeExtensions
    {
        public static string ToLocalizedString(this EnvironmentType environmentType)
        {
            switch (environmentType)
            {
                case EnvironmentType.Demo: return MobileStrings.Demo;
                // The Demo and Live text here comes from the localized string resources; the other
                // two methods return fixed English words.
                default: return MobileStrings.Live;
            }
        }

        public static string ToNonLocalizedString(this EnvironmentType environmentType)
        {
            switch (environmentType)
            {
                case EnvironmentType.Demo: return "Demo";
                default: return "Live";
            }
        }

        public static string ToLowercaseNotLocalizedString(this EnvironmentType environmentType)
        {
            switch (environmentType)
            {
                case EnvironmentType.Demo: return "demo";
                default: return "live";
            }
        }
    }
}
