/*
 * Handles settings deep links, of which only the alerts path is recognized. It yields a back stack
 * of the trade app with default parameters beneath the settings screen opened on its Alerts tab.
 * Any other uri gives null, which the base class turns into an exception.
 */
using System.Collections.Specialized;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

using Core.Tools.Cancellation;

using Mobile.Domain.Deeplinks;
using Mobile.ViewModels.Apps.TradeApp.TradeTabs;
using Mobile.ViewModels.Base.Tabs;
using Mobile.ViewModels.Services.Navigation;
using Mobile.ViewModels.Settings;
using Mobile.ViewModels.Settings.Tabs;

namespace Mobile.Infrastructure.DeepLinks.SpecificPrefixDeepLinkParsers
{
	public sealed class SettingsLinkParser : SpecificPrefixDeepLinkParserBase
	{
		public const string Prefix = "settings";

		public const string Alerts = "alerts";

		/// <summary>
		/// Not anchored at the start, so any uri ending in settings/alerts with an optional slash
		/// matches.
		/// </summary>
		private readonly Regex _alertsRegex = new("settings/alerts\\/?$", RegexOptions.Compiled);

		protected override Task<IBackStackConfiguration> ParseInternal(string uri,
			NameValueCollection _,
			IPublicCancellationToken __)
		{
			return Task.FromResult(TryParseAlertsLink(uri));
		}

		private IBackStackConfiguration TryParseAlertsLink(string uri)
		{
			if (!_alertsRegex.Match(uri).Success)
			{
				return null;
			}

			var items = new BackStackConfigurationItem[]
				{
					new(typeof(TradeAppViewModel), new TradeAppViewModelParameters()),
					new(typeof(SettingsViewModel), new TabbedViewModelInitParameters<SettingTabKind> { DesiredTabKind = SettingTabKind.Alerts })
				};

			return new BackStackConfiguration(items);
		}
	}
}
