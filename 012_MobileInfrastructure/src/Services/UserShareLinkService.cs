/*
 * Builds share URLs for the platform, a strategy, a shared chart and an algo from the configured
 * web URL. It passes each URL, with a localized invite text, to the link-share service. Every URL
 * gets the same query parameters from GetUrlParameters: the URL-encoded nickname of the logged-in
 * user under the key u. No parameters are added when CrossBrokerType is White or when the current
 * broker has IsInviteAppEnabled off. Ready status follows the connection status provider passed to
 * the base wrapper.
 */
using System;
using System.Threading.Tasks;
using Core.BrokerConfiguration;
using Core.Container;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Chart.SharedCharts;
using Mobile.Domain.Connection;
using Mobile.Domain.Copy.StrategyProviders;
using Mobile.Domain.Parameters;
using Mobile.ViewModels.Services;
using Mobile.ViewModels.Services.Navigation;
using System.Web;
using Mobile.Domain.Algo;
using Mobile.LocalizedStrings;

namespace Mobile.Infrastructure.Services
{
	[Export(typeof(IUserShareLinkService))]
	public class UserShareLinkService : ReadyStatusWrapper, IUserShareLinkService
	{
		public const string NicknameParameterKey = "u";
		
		private readonly IAddParametersToUrlServiceIfNeeded _addParametersToUrlServiceIfNeeded;
		private readonly IBrokerConfigurationRepository _brokerConfigurationRepository;
		private readonly IBuildConfiguration _buildConfiguration;
		private readonly ICIdMainConnectionStatusProvider _loggedInUserService;
		private readonly IShareLinkService _shareLinkService;

		public UserShareLinkService(ICIdMainConnectionStatusProvider loggedInUserService, IShareLinkService shareLinkService, IBuildConfiguration buildConfiguration, IAddParametersToUrlServiceIfNeeded addParametersToUrlServiceIfNeeded, IBrokerConfigurationRepository brokerConfigurationRepository) : base(loggedInUserService)
		{
			_loggedInUserService = loggedInUserService;
			_shareLinkService = shareLinkService;
			_buildConfiguration = buildConfiguration;
			_addParametersToUrlServiceIfNeeded = addParametersToUrlServiceIfNeeded;
			_brokerConfigurationRepository = brokerConfigurationRepository;
		}

		public string GetPlatformUrl()
		{
			var platform = new Uri(_buildConfiguration.CTraderWebUrl);
			return _addParametersToUrlServiceIfNeeded.AddParametersWithoutTrimmingUrl(platform.AbsoluteUri, GetUrlParameters());
		}

		public string GetStrategyUrl(IStrategyProvider strategyProvider)
		{
			var strategy = new Uri(_buildConfiguration.CTraderWebUrl);
			strategy = new Uri(strategy, $"copy/strategy/{strategyProvider.Id}/");
			return _addParametersToUrlServiceIfNeeded.AddParametersWithoutTrimmingUrl(strategy.AbsoluteUri, GetUrlParameters());
		}

		public string GetSharedChartUrl(ISharedChart sharedChart)
		{
			var chart = new Uri(_buildConfiguration.CTraderWebUrl);
			// The trailing slash ends the chart URL with a slash, as in the strategy URL. The algo
			// path below has no trailing slash.
			chart = new Uri(chart, $"streams/{sharedChart.Uuid}/");
			return _addParametersToUrlServiceIfNeeded.AddParametersWithoutTrimmingUrl(chart.AbsoluteUri, GetUrlParameters());
		}
		
		public string GetAlgoUrl(AlgoInfo algoInfo)
		{
			var cbot = new Uri(_buildConfiguration.CTraderWebUrl);
			cbot = new Uri(cbot, $"algo/{algoInfo.AlgorithmId}");
			return _addParametersToUrlServiceIfNeeded.AddParametersWithoutTrimmingUrl(cbot.AbsoluteUri, GetUrlParameters());
		}

		public async Task SharePlatform()
		{
			var url = GetPlatformUrl();
			// The three localized parts are joined and then HTML-decoded, so entities such as
			// "&amp;" reach the share sheet as plain characters. The same text is used by all four
			// share methods.
			var text = HttpUtility.HtmlDecode(MobileStrings.ShareYourInviteLinkText1_3 + MobileStrings.ShareYourInviteLinkText2_3 + MobileStrings.ShareYourInviteLinkText3_3);
			// The invite text is passed as the title argument. Since the link share skips empty
			// titles, an empty combined text means nothing is shared.
			await _shareLinkService.Share(url, text);
		}

		public async Task ShareStrategy(IStrategyProvider strategyProvider)
		{
			var url = GetStrategyUrl(strategyProvider);
			var text = HttpUtility.HtmlDecode(MobileStrings.ShareYourInviteLinkText1_3 + MobileStrings.ShareYourInviteLinkText2_3 + MobileStrings.ShareYourInviteLinkText3_3);
			await _shareLinkService.Share(url, text);
		}

		public async Task ShareSharedChart(ISharedChart sharedChart)
		{
			string url = GetSharedChartUrl(sharedChart);
			var text = HttpUtility.HtmlDecode(MobileStrings.ShareYourInviteLinkText1_3 + MobileStrings.ShareYourInviteLinkText2_3 + MobileStrings.ShareYourInviteLinkText3_3);
			await _shareLinkService.Share(url, text);
		}
		
		/// <summary>
		/// Returns the inner share task directly instead of awaiting it. The caller observes the
		/// same share call.
		/// </summary>
		public Task ShareAlgo(AlgoInfo algoInfo)
		{
			string url = GetAlgoUrl(algoInfo);
			var text = HttpUtility.HtmlDecode(MobileStrings.ShareYourInviteLinkText1_3 + MobileStrings.ShareYourInviteLinkText2_3 + MobileStrings.ShareYourInviteLinkText3_3);
			return _shareLinkService.Share(url, text);
		}

		private string GetEncodedNickname()
		{
			// Without a logged-in user the nickname is null, and UrlEncode returns null, so the u
			// parameter gets a null value.
			return HttpUtility.UrlEncode(_loggedInUserService.LoggedInUser?.Nickname);
		}
		
		private (string, string)[] GetUrlParameters()
		{
			// Example: on a build that is not White, whose broker has invites enabled, the
			// nickname "a b" gives the single pair (u, a+b), because UrlEncode turns spaces into
			// plus signs.
			if (_buildConfiguration.CrossBrokerType == CrossBrokerType.White
				|| !_brokerConfigurationRepository.CurrentBrokerConfiguration.IsInviteAppEnabled)
			{
				return Array.Empty<(string, string)>();
			}

			return new[]
			{
				(NicknameParameterKey, GetEncodedNickname())
			};
		}
	}
}
