/*
 * Builds the application id sent in version checks once, at construction, by joining the build's
 * simplified name, a platform word and a market word with underscores.
 */
using Core.BrokerConfiguration;
using Mobile.Domain.Application.Configuration;
using Mobile.ViewModels.Services;
using Core.Container;

namespace Mobile.Infrastructure.Application.ApplicationVersion
{

  [Export(InstanceKind.SingleInstance, typeof(IApplicationVersionCheckIdProvider))]
  public class ApplicationVersionCheckIdProvider : IApplicationVersionCheckIdProvider
  {
    public ApplicationVersionCheckIdProvider(
      IBuildConfiguration buildConfiguration,
      IPlatformKindProvider platformKindProvider)
    {

      // Every platform other than Android is reported as Touch.
      var platformKind = platformKindProvider.IsAndroid
        ? "Android"
        : "Touch";

      // A market type outside the listed ones throws and aborts construction; None gives an empty
      // market word.
      var marketKind = buildConfiguration.MarketUrlType switch
      {
        MarketUrlType.Google => "Google",
        MarketUrlType.Huawei => "Huawei",
        MarketUrlType.Amazon => "Amazon",
        MarketUrlType.Website => "Website",
        MarketUrlType.Apple => "Apple",
        MarketUrlType.None => string.Empty,

        _ => throw new System.InvalidOperationException("Unhandled market url type")
      };

      // For example, simplified name demo on a non-Android device with market None gives
      // demo_Touch_, trailing underscore included.
      ApplicationId = $"{buildConfiguration.OriginalImmutableSimplifiedName}_{platformKind}_{marketKind}";
    }

    public string ApplicationId { get; }
  }
}
