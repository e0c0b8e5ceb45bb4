/*
 * Parses strings of the form major.minor or major.minor.build into ApplicationVersion, and reports
 * failure through the bool result instead of throwing.
 */
using System;
using System.Text.RegularExpressions;

namespace Mobile.Infrastructure.Application.ApplicationVersion
{
  public static class ApplicationVersionParser
  {
    public static bool TryParse(string version, out ApplicationVersion applicationVersion)
    {
      // Any exception counts as failure: a non-matching string leaves the groups empty so
      // int.Parse throws, and null input or digits beyond int range also throw.
      try
      {
        var match = _regularExpression.Match(version);

        var major = int.Parse(match.Groups["major"].Value);
        var minor = int.Parse(match.Groups["minor"].Value);
        var build = match.Groups["build"].Success
          ? int.Parse(match.Groups["build"].Value)
          : 0;

        applicationVersion = new ApplicationVersion(major, minor, build);
      }
      catch (Exception)
      {
        applicationVersion = null;
        return false;
      }

      return true;
    }

    private static readonly Regex _regularExpression = new Regex(
      @"^(?<major>\d+)\.(?<minor>\d+)(?:\.(?<build>\d+))?$",
      RegexOptions.CultureInvariant | RegexOptions.ExplicitCapture);
  }
}
