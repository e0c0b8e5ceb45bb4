/*
 * Supplies the mapping configuration for the app's persisted memento types by registering one map
 * per type with the MapModule base class. The constructor holds all the logic. Each Register call
 * passes a lambda that builds a new map, wrapped by a target-typed new in whatever registration
 * type Register accepts, so no map instance is shared between entries. Several stores come in
 * sibling variants, such as plain, per-broker and PerCtid forms for recent symbols, and each
 * variant gets its own map.
 */
using Core.Mapper.Configuration;
using Mobile.Domain.Invite;
using Mobile.Infrastructure.Analytic.Amplitude;
using Mobile.Infrastructure.Application.ApplicationVersion;
using Mobile.Infrastructure.Chart;
using Mobile.Infrastructure.Connection.CId;
using Mobile.Infrastructure.Connection.Server;
using Mobile.Infrastructure.Copy.Followers.Filter;
using Mobile.Infrastructure.Instrumentation;
using Mobile.Infrastructure.Invite.SponsorProducts;
using Mobile.Infrastructure.Partner;
using Mobile.Infrastructure.Persistence;
using Mobile.Infrastructure.PromptReview;
using Mobile.Infrastructure.Pushes.Token.Holder;
using Mobile.Infrastructure.Server.Connection.CId.Geo;
using Mobile.Infrastructure.Server.PersistingMechanism.Users;
using Mobile.Infrastructure.Services.DeprecatedOsWarning;
using Mobile.Infrastructure.Services.Time;
using Mobile.Infrastructure.Services.UsaResidency;
using Mobile.Infrastructure.Services.WhatsNew;
using Mobile.Infrastructure.Symbols.RecentSymbols;
using Mobile.ViewModels.Services.Advertising;
using Mobile.ViewModels.Services.Analytic.Events;
using Mobile.ViewModels.Settings.Alerts;

namespace Mobile.Infrastructure;

/// <summary>
/// Declares no fields; all configuration goes through the inherited Register method.
/// </summary>
public class MobileInfrastructureMapModule : MapModule
{
	/// <summary>
	/// To persist another memento type, add one more Register line here with a lambda that
	/// constructs its map.
	/// </summary>
	public MobileInfrastructureMapModule()
	{
		// The lambda is handed over rather than the map itself, so whether and when the map is
		// built depends on how the base module uses the delegate.
		Register(new (() => new UserTimeOffsetMementoMap()));
		Register(new (() => new PushTokenHolderMementoMap()));
		Register(new (() => new ReferralParametersMementoMap()));
		Register(new (() => new CTraderIBParametersMementoMap()));
		Register(new (() => new CleanupFileCachesMementoMap()));
		Register(new (() => new RegistrationScreenOpenedEventHandlerMementoMap()));
		Register(new (() => new ChartFramePeriodMementoMap()));
		Register(new (() => new PromptReviewMementoMap()));
		Register(new (() => new DeviceCloudNotificationsSettingsMementoMap()));
		Register(new (() => new FollowersFilterMementoMap()));
		Register(new (() => new FavoriteChartFramePeriodsMementoMap()));
		// FavoriteChartFramePeriods and its PerCtid form are separate types, so each needs its own
		// registration. Registering only one would leave the other without a map.
		Register(new (() => new FavoriteChartFramePeriodsPerCtidMementoMap()));
		Register(new (() => new ChartSettingsServicePerCtidMementoMap()));
		Register(new (() => new RecentlyUsedIndicatorsPerCtidMementoMap()));
		Register(new (() => new CIdProxyListMementoMap()));
		Register(new (() => new ServerProxyListMementoMap()));
		Register(new (() => new ServerProxyInfoMementoMap()));
		Register(new (() => new ProxyEnvironmentMementoMap()));
		Register(new (() => new UtmParametersMementoMap()));
		Register(new (() => new UsaResidencyMementoMap()));
		Register(new (() => new SponsorProductMementoMap()));
		Register(new (() => new SponsorProductPerCtidMementoMap()));
		Register(new (() => new InvitedTradersCountPerCtIdMementoMap()));
		Register(new (() => new RecentSymbolsMementoMap()));
		// RecentSymbols, RecentSymbolsPerBroker and RecentSymbolsPerCtid are three distinct
		// memento types, so all three maps must be registered.
		Register(new (() => new RecentSymbolsPerBrokerMementoMap()));
		Register(new (() => new RecentSymbolsPerCtidMementoMap()));
		Register(new (() => new WhatsNewMementoMap()));
		Register(new (() => new LastLoggedInAccountMementoMap()));
		Register(new (() => new GeoIpCountryMementoMap()));
		Register(new (() => new LastAvailableApplicationVersionMementoMap()));
		Register(new (() => new LastTimeDeprecatedWarningWasShownMementoMap()));
		Register(new (() => new AmplitudeFlagsMementoMap()));
		Register(new (() => new UserTimeOffsetMismatchMementoMap()));
		Register(new (() => new CheckedUsaResidencyTodayMementoMap()));
	}
}
