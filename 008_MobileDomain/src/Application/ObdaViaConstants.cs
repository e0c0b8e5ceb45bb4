/*
 * Holds the "Troubleshooting information" text as a compile-time constant.
 */
namespace Mobile.Domain.Application
{
  public static class ObdaViaConstants
  {
    public const string TroubleshootingInformation = "Troubleshooting information";
  }
}
