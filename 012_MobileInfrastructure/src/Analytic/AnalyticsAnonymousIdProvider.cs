/*
 * Supplies the anonymous id used for analytics by returning the injected machine id provider's Id
 * on each call, so it always matches that provider's current value.
 */
using Core.Container;
using Core.Tools.Application.Instrumentation;

namespace Mobile.Infrastructure.Analytic
{

  [Export(InstanceKind.SingleInstance, typeof(IAnalyticsAnonymousIdProvider))]
  public class AnalyticsAnonymousIdProvider : IAnalyticsAnonymousIdProvider
  {
    public AnalyticsAnonymousIdProvider(
        IUserMachineIdProvider userMachineIdProvider)
    {
      _userMachineIdProvider = userMachineIdProvider;
    }

    public string GetAnonymousId()
    {
      return _userMachineIdProvider.Id;
    }

    private readonly IUserMachineIdProvider _userMachineIdProvider;
  }
}
