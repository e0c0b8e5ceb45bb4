/*
 * Extends IBuildConfiguration with a store id, URLs and geo-restriction settings;
 * IShowDevelopmentFeatures also comes through IBuildConfiguration, so listing it again adds no
 * member.
 */
using Core.Tools.Application.Configuration;

namespace Mobile.Domain.Application.Configuration
{
  public interface ITouchBuildConfiguration : IBuildConfiguration, IShowDevelopmentFeatures
  {
    string AppStoreAppId { get; }

    string CTraderIosUrl { get; }

    bool IsGeoRestrictionEnabled { get; }

    string GeoRestrictedList { get; }

    string CTraderMacUrl { get; }
  }
}
