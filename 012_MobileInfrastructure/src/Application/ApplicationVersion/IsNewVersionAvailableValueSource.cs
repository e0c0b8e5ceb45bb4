/*
 * Computes whether a version newer than the running one is available, using the available-version
 * source and the build's display version, and invalidates itself whenever that source is
 * invalidated.
 */
using Core.Container;
using Mobile.Domain.Application.ApplicationVersion;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.ValueSources;

namespace Mobile.Infrastructure.Application.ApplicationVersion
{
  [Export(InstanceKind.SingleInstance, typeof(IIsNewVersionAvailableValueSource))]
  public class IsNewVersionAvailableValueSource: ValueSource<bool>, IIsNewVersionAvailableValueSource
  {
    public IsNewVersionAvailableValueSource(IBuildConfiguration buildConfiguration, IApplicationVersionComparer applicationVersionComparer,
      IAvailableApplicationVersionValueSource availableApplicationVersionValueSource)
    {
      _buildConfiguration = buildConfiguration;
      _applicationVersionComparer = applicationVersionComparer;
      _availableApplicationVersionValueSource = availableApplicationVersionValueSource;
      _availableApplicationVersionValueSource.Invalidated += Invalidate;
    }

    protected override bool CalculateValue()
    {
      // An empty available version means no version is announced, so no update is reported.
      if (string.IsNullOrEmpty(_availableApplicationVersionValueSource.Value))
      {
        return false;
      }

      // The comparer result is negated, so this is true only when the running version is older.
      // For example, running 3.1.0 with 3.2 available gives true, while an unparseable string
      // gives false.
      return !_applicationVersionComparer.CheckApplicationVersion(_buildConfiguration.DisplayNameVersion, _availableApplicationVersionValueSource.Value);
    }

    private readonly IBuildConfiguration _buildConfiguration;
    private readonly IApplicationVersionComparer _applicationVersionComparer;
    private readonly IAvailableApplicationVersionValueSource _availableApplicationVersionValueSource;
  }
}
