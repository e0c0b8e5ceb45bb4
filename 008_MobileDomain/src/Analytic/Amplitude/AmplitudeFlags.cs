/*
 * Amplitude flag-name constants plus OnValue, which holds the string "on".
 */
namespace Mobile.Domain.Analytic.Amplitude;

public static class AmplitudeFlags
{
  public const string OnValue = "on";

  public const string AllowDemoTeldalioAccounts = "allow-demo-teldalio-accounts";
}
