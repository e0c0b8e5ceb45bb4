/*
 * Trims a dotted version string to its first three parts, logging the input and the result. Null
 * gives null, and a string with fewer than three parts comes back unchanged.
 */
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Extensions;

namespace Mobile.Domain.Application.Configuration;

[Export(InstanceKind.InstancePerLayoutLifetimeScope, typeof(IShortVersionStrategy))]
public class ShortVersionStrategy : IShortVersionStrategy
{
    private static readonly ILogger _logger = LoggerFactory.GetClassLogger("ShortVersionStrategy");

    public string? GetShortVersion(string? version)
    {
        _logger.Info("GetShortVersion: before GetShortVersion " + version);
        if (version == null)
        {
            return null;
        }

        var numbers = version.Split('.');
        if (numbers.Length < 3)
        {
            return version;
        }

        var shortVersionX = numbers[0];
        var shortVersionY = numbers[1];
        var shortVersionZ = numbers[2];

        var shortVersion = $"{shortVersionX}.{shortVersionY}.{shortVersionZ}";
        _logger.Info("GetShortVersion: after GetShortVersion " + shortVersion);
        return shortVersion;
    }
}
