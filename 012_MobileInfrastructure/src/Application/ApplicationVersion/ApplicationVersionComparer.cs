/*
 * Decides whether an application version string is at least as new as a reference version by
 * parsing both with ApplicationVersionParser and comparing them part by part.
 */
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;

namespace Mobile.Infrastructure.Application.ApplicationVersion
{
  [Export(InstanceKind.SingleInstance, typeof(IApplicationVersionComparer))]
  public class ApplicationVersionComparer : IApplicationVersionComparer
  {
    public bool CheckApplicationVersion(string applicationVersion, string apiVersion)
    {
      // A version that cannot be parsed is logged and treated as compatible, so unparseable input
      // never makes the check fail.
      if (!ApplicationVersionParser.TryParse(applicationVersion, out var mobileVersion))
      {
        _logger.Error($"Can not parse {"mobile application version"}. {"Mobile application version"}: {applicationVersion}");
        return true;
      }

      if (!ApplicationVersionParser.TryParse(apiVersion, out var apiVersionParsed))
      {
        _logger.Error($"Can not parse {"server version"}. {"Server version"}: {apiVersion}");
        return true;
      }

      return IsApplicationVersionCompatibleWithApiVersion(mobileVersion, apiVersionParsed);
    }

    private static bool IsApplicationVersionCompatibleWithApiVersion(
      ApplicationVersion applicationVersion,
      ApplicationVersion apiVersion)
    {
      // Major decides first, and minor and then build matter only when the earlier parts are
      // equal; equal versions count as compatible. For example, 2.5.0 against 2.4.9 is true
      // through minor, while 2.4 against 2.4.1 is false because the missing build parses as 0.
      if (applicationVersion.Major > apiVersion.Major)
      {
        return true;
      }

      if (applicationVersion.Major == apiVersion.Major)
      {
        if (applicationVersion.Minor > apiVersion.Minor)
        {
          return true;
        }

        if (applicationVersion.Minor == apiVersion.Minor &&
          applicationVersion.Build >= apiVersion.Build)
        {
          return true;
        }
      }

      return false;
    }

    private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(ApplicationVersionComparer));
  }
}
