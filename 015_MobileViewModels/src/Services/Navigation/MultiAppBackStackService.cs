/*
 * Builds the back stack to install when the user switches to a top-level app. GetBackStack
 * switches on the app kind. The trade app gets its stack from a static factory, funds management
 * defers to a separate async service, and the other kinds share CreateOtherAppBackStack. Before
 * building, each non-trade kind checks its enablement flag in the current broker or build
 * configuration. When the flag is off it only logs a developer error with the stack trace, and the
 * stack is still built and returned. Kinds with no case throw.
 */
using Core.BrokerConfiguration;
using Core.Container;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Invite;
using Mobile.Domain.Parameters;
using Mobile.Domain.Services.App;
using Mobile.ViewModels.Apps;
using Mobile.ViewModels.Apps.TradeApp.TradeTabs;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Cancellation;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Mobile.ViewModels.Services.Navigation
{
	[Export(typeof(IMultiAppBackStackService))]
	public sealed class MultiAppBackStackService : IMultiAppBackStackService
	{
		private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(MultiAppBackStackService));

		private readonly IBrokerConfigurationRepository _brokerConfigurationRepository;
		private readonly IBuildConfiguration _buildConfiguration;
		private readonly IFundsManagementBackStackService _fundsManagementBackStackService;
		private readonly IInviteAppEnabilityProvider _inviteAppEnabilityProvider;

		public MultiAppBackStackService(IBrokerConfigurationRepository brokerConfigurationRepository, IFundsManagementBackStackService fundsManagementBackStackService,
			IBuildConfiguration buildConfiguration, IInviteAppEnabilityProvider inviteAppEnabilityProvider)
		{
			_brokerConfigurationRepository = brokerConfigurationRepository;
			_fundsManagementBackStackService = fundsManagementBackStackService;
			_buildConfiguration = buildConfiguration;
			_inviteAppEnabilityProvider = inviteAppEnabilityProvider;
		}

		/// <summary>
		/// Only the FundsManagement branch awaits anything, and it is the only branch that uses the
		/// cancellation token.
		/// </summary>
		public async Task<IBackStackConfiguration> GetBackStack(AppKind appKind, object appViewModelParameter, IPublicCancellationToken publicCancellationToken)
		{
			switch (appKind)
			{
				case AppKind.TradeApp:
					// The `as` cast yields null when the parameter is of another type, and that
					// null goes to the factory unchanged.
					var tradeAppViewModelParameters = appViewModelParameter as TradeAppViewModelParameters;
					return BackStackConfigurationFactory.TradeApp.Create(tradeAppViewModelParameters);

				case AppKind.Copy:
				{
					if (!_brokerConfigurationRepository.CurrentBrokerConfiguration.IsCopyEnabled)
					{
						LogError(appKind);
					}

					return CreateOtherAppBackStack(appKind, appViewModelParameter);
				}

				case AppKind.Automate:
				{
					// When CrossBroker enabled, temporary we hide Automate. Hope we will return it in next version of CrossBroker.
					if (_buildConfiguration.CrossBrokerType != CrossBrokerType.InAppPurchases && !_brokerConfigurationRepository.CurrentBrokerConfiguration.IsAutomateEnabled)
					{
						LogError(appKind);
					}

					return CreateOtherAppBackStack(appKind,appViewModelParameter);
				}

				case AppKind.Blotter:
				{
					if (!_brokerConfigurationRepository.CurrentBrokerConfiguration.IsBlotterEnabled)
					{
						LogError(appKind);
					}

					return CreateOtherAppBackStack(appKind, appViewModelParameter);
				}

				case AppKind.FundsManagement:
				{
					if (!_brokerConfigurationRepository.CurrentBrokerConfiguration.IsFundsManagementEnabled)
					{
						LogError(appKind);
					}

					// Unlike the other kinds, the stack comes from the funds management service,
					// so the bottom-menu rule in CreateOtherAppBackStack does not apply here.
					return await _fundsManagementBackStackService.GetAvailableBackStack(appViewModelParameter, publicCancellationToken);
				}

				case AppKind.Chat:
				{
					if (!_buildConfiguration.ChatEnabled)
					{
						LogError(appKind);
					}

					return CreateOtherAppBackStack(appKind, appViewModelParameter);
				}
				
				case AppKind.Invite:
				{
					if (!_inviteAppEnabilityProvider.IsInviteAppEnabled)
					{
						LogError(appKind);
					}

					return CreateOtherAppBackStack(appKind, appViewModelParameter);
				}

				default:
					// Any kind without a case, including a newly added enum member, throws here,
					// so each new app kind needs its own branch.
					throw new ArgumentOutOfRangeException(nameof(appKind));
			}
		}

		/// <summary>
		/// The current stack trace is logged first so the caller that requested a disabled app can
		/// be traced; the dev error then names the kind.
		/// </summary>
		private static void LogError(AppKind appKind)
		{
			_logger.Info(Environment.StackTrace);
			_logger.DevError($"Set {appKind}, but it is disabled in broker configuration");
		}

		/// <summary>
		/// Without a bottom menu, the trade app is placed beneath the selected app. For example,
		/// Chat yields [TradeApp, Chat] when the menu is disabled and just [Chat] when it is
		/// enabled.
		/// </summary>
		private IBackStackConfiguration CreateOtherAppBackStack(AppKind appKind, object appViewModelParameter)
		{
			var backStackConfigurationItems = new List<IBackStackConfigurationItem>();
			if (!_brokerConfigurationRepository.CurrentBrokerConfiguration.IsBottomMenuEnabled)
			{
				// The trade app entry carries no parameter.
				var tradeAppBackStackConfigurationItem = new BackStackConfigurationItem(typeof(TradeAppViewModel), null);
				backStackConfigurationItems.Add(tradeAppBackStackConfigurationItem);
			}

			// The selected app is added last, so it is the top of the configured stack, and it
			// receives the caller's parameter.
			var selectedBackStackConfigurationItem = new BackStackConfigurationItem(appKind.ToViewModelType(), appViewModelParameter);
			backStackConfigurationItems.Add(selectedBackStackConfigurationItem);

			var result = new BackStackConfiguration(backStackConfigurationItems);
			return result;
		}
	}
}
