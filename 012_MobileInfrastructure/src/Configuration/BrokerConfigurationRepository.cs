/*
 * Keeps the broker configuration set and the configuration for the current broker up to date. The
 * set comes from the first available of three sources: downloaded (dynamic), cached, then
 * precompiled. Within it, the current configuration is found by the trading account's broker name,
 * else by the last logged-in broker, else by the build's original broker. Changes to the cached or
 * dynamic set, account info updates and logins each trigger a recompute that raises
 * CurrentBrokerConfigurationChanged and then SetChanged when values differ. A newly received
 * dynamic set raises both events even if nothing compares different.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.BrokerConfiguration;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Extensions;
using Core.Tools.Threading.Asserts;
using Mobile.Domain.Account;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Connection;
using Mobile.Domain.Parameters;
using Mobile.ViewModels.Services;

namespace Mobile.Infrastructure.Configuration
{
	[Export(typeof(IBrokerConfigurationRepository))]
	public sealed class BrokerConfigurationRepository : IBrokerConfigurationRepository
	{
		#region Fields

		private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(BrokerConfigurationRepository));

		private readonly IBuildConfiguration _buildConfiguration;
		private readonly ICachedBrokerConfigurationSetProvider _cachedBrokerConfigurationSetProvider;
		private readonly ICIdMainConnectionStatusProvider _cIdMainConnectionStatusProvider;
		private readonly IDynamicBrokerConfigurationSetProvider _dynamicBrokerConfigurationSetProvider;
		private readonly ILastLoggedInUserInformationService _lastLoggedInUserInformationService;
		private readonly IPrecompiledBrokerConfigurationSetProvider _precompiledBrokerConfigurationSetProvider;
		private readonly ITradingAccountInfoRepository _tradingAccountInfoRepository;
		/// <summary>
		/// Assigned in the constructor and replaced only by UpdateCurrentBrokerConfiguration.
		/// </summary>
		private IBrokerConfiguration _currentBrokerConfiguration;

		#endregion

		#region  Constructors  

		public BrokerConfigurationRepository(IBuildConfiguration buildConfiguration,
											 IPrecompiledBrokerConfigurationSetProvider precompiledBrokerConfigurationSetProvider,
											 ITradingAccountInfoRepository tradingAccountInfoRepository,
											 ILastLoggedInUserInformationService lastLoggedInUserInformationService,
											 IDynamicBrokerConfigurationSetProvider dynamicBrokerConfigurationSetProvider,
											 ICIdMainConnectionStatusProvider cIdMainConnectionStatusProvider,
											 ICachedBrokerConfigurationSetProvider cachedBrokerConfigurationSetProvider)
		{
			ThreadAssert.IsMain();

			_buildConfiguration = buildConfiguration;
			_precompiledBrokerConfigurationSetProvider = precompiledBrokerConfigurationSetProvider;
			_tradingAccountInfoRepository = tradingAccountInfoRepository;
			_lastLoggedInUserInformationService = lastLoggedInUserInformationService;
			_dynamicBrokerConfigurationSetProvider = dynamicBrokerConfigurationSetProvider;
			_cIdMainConnectionStatusProvider = cIdMainConnectionStatusProvider;
			_cachedBrokerConfigurationSetProvider = cachedBrokerConfigurationSetProvider;

			// Every source that can change the chosen set or the broker name is wired to Update;
			// BrokerConfigurationSetReceived uses the forcing variant so listeners hear about a
			// fresh download even when its content equals the old one.
			_cachedBrokerConfigurationSetProvider.Changed += Update;

			_dynamicBrokerConfigurationSetProvider.Changed += Update;
			_dynamicBrokerConfigurationSetProvider.BrokerConfigurationSetReceived += UpdateAndForceNotify;

			_tradingAccountInfoRepository.TradingAccountInfo.Updated += Update;

			_cIdMainConnectionStatusProvider.LoggedIn += UpdateOnLoggedIn;

			// The initial values are assigned directly, so no change events are raised during
			// construction.
			_currentBrokerConfiguration = GetBrokerConfiguration();
			Set = GetSet();
		}

		#endregion

		#region Properties

		public IBrokerConfiguration CurrentBrokerConfiguration => _currentBrokerConfiguration;

		public Dictionary<string, IBrokerConfiguration> Set { get; private set; }

		/// <summary>
		/// Becomes true once a dynamic set is present, whether or not a cached set exists as well.
		/// </summary>
		public bool IsDynamicConfigurationReceived => _dynamicBrokerConfigurationSetProvider.Set != null;

		#endregion

		#region Events

		public event Action CurrentBrokerConfigurationChanged;

		public event Action SetChanged;

		#endregion

		#region Methods

		/// <summary>
		/// Adapts the LoggedIn event, whose arguments are not needed, to the parameterless Update.
		/// </summary>
		private void UpdateOnLoggedIn(CIdLoggedInEventArgs _)
		{
			Update();
		}

		/// <summary>
		/// Unless forced, an equal configuration is ignored; otherwise the new one is logged,
		/// stored and announced. When called from Update, Set still holds the previous set while
		/// CurrentBrokerConfigurationChanged handlers run, because the set is refreshed only
		/// afterwards.
		/// </summary>
		private void UpdateCurrentBrokerConfiguration(bool forceNotify)
		{
			ThreadAssert.IsMain();

			var newBrokerConfiguration = GetBrokerConfiguration();

			if (!forceNotify && _currentBrokerConfiguration.Equals(newBrokerConfiguration))
				return;

			_logger.Info($"Apply another broker configuration for broker with immutable simplified name: `{newBrokerConfiguration.ImmutableSimplifiedName}`");

			_currentBrokerConfiguration = newBrokerConfiguration;

			CurrentBrokerConfigurationChanged.Raise();
		}

		/// <summary>
		/// Compares the freshly chosen set with the stored one using AreEqual and raises SetChanged
		/// only on a difference or when forced.
		/// </summary>
		private void UpdateSet(bool forceNotify)
		{
			var set = GetSet();

			if (!forceNotify && Set.AreEqual(set))
				return;

			Set = set;

			SetChanged.Raise();
		}

		/// <summary>
		/// When the account reports a broker name, a miss in the set skips the last logged-in
		/// broker and goes straight to the original broker. The last logged-in broker is tried only
		/// when the account has no broker name at all.
		/// </summary>
		private IBrokerConfiguration GetBrokerConfiguration()
		{
			var set = GetSet();

			var brokerNameFromAccount = _tradingAccountInfoRepository.TradingAccountInfo.BrokerName;
			if (brokerNameFromAccount != null)
			{
				if (set.TryGetValue(brokerNameFromAccount, out var brokerConfiguration))
					return brokerConfiguration.NotNull();

				// Lists the account broker name and the keys of the chosen, received and
				// precompiled sets so a failed lookup can be traced from the log.
				_logger.Info("Account broker name: " + brokerNameFromAccount.ToStringOrNullValue("<NULL>") + ".");
				_logger.Info("Configurations: " + set.Keys.Select(k => k.ToStringOrNullValue("<NULL>")).JoinToString(", ") + " ");
				_logger.Info("Received configurations: " + _dynamicBrokerConfigurationSetProvider.Set?.Keys.Select(k => k.ToStringOrNullValue("<NULL>")).JoinToString(", ") + " ");
				_logger.Info("Precompiled configurations: " + _precompiledBrokerConfigurationSetProvider.Set.Keys.Select(k => k.ToStringOrNullValue("<NULL>")).JoinToString(", "));

				_logger.DevError("Can not find broker settings for current account.");
			}
			else
			{
				var lastLoggedInBrokerName = _lastLoggedInUserInformationService.BrokerName;
				if ((lastLoggedInBrokerName != null) && set.TryGetValue(lastLoggedInBrokerName, out var brokerConfiguration))
				{
					return brokerConfiguration.NotNull();
				}

				_logger.Info("Can not find settings for last logged in broker " + lastLoggedInBrokerName.ToStringOrNullValue("<NULL>") + ".");
			}

			// Fallback to the broker the build was made for; GetSet adds this key to dynamic and
			// cached sets, so it is normally present.
			var originalBroker = _buildConfiguration.OriginalImmutableSimplifiedName;

			if (set.TryGetValue(originalBroker, out var originalBrokerConfiguration))
			{
				return originalBrokerConfiguration.NotNull();
			}

			_logger.Info("Original broker name: " + originalBroker.ToStringOrNullValue("<NULL>") + ".");
			_logger.Info("Configurations: " + set.Keys.Select(k => k.ToStringOrNullValue("<NULL>")).JoinToString(", ") + " ");
			_logger.Info("Received configurations: " + _dynamicBrokerConfigurationSetProvider.Set?.Keys.Select(k => k.ToStringOrNullValue("<NULL>")).JoinToString(", ") + " ");
			_logger.Info("Precompiled configurations: " + _precompiledBrokerConfigurationSetProvider.Set.Keys.Select(k => k.ToStringOrNullValue("<NULL>")).JoinToString(", "));

			_logger.DevError("Can not find settings of original broker.");

			// Last resort reads the precompiled set directly; the Dictionary indexer throws
			// KeyNotFoundException if that set lacks the original broker name.
			return _precompiledBrokerConfigurationSetProvider.Set[_buildConfiguration.OriginalImmutableSimplifiedName];
		}

		/// <summary>
		/// Checks the dynamic set first, then the cached set, then the precompiled one. The first
		/// two have the original broker entry added to the dictionary the provider returned before
		/// that dictionary is handed back.
		/// </summary>
		private Dictionary<string, IBrokerConfiguration> GetSet()
		{
			if (_dynamicBrokerConfigurationSetProvider.Set is { } dynamicSet)
			{
				_logger.Info("Using downloaded broker configuration");

				AddOriginalBrokerConfigurationIfMissing(dynamicSet);

				return dynamicSet;
			}

			if (_cachedBrokerConfigurationSetProvider.Set is { } cachedSet)
			{
				_logger.Info("Using cached broker configuration");

				AddOriginalBrokerConfigurationIfMissing(cachedSet);

				return cachedSet;
			}

			_logger.Info("Using built-in broker configuration");

			return _precompiledBrokerConfigurationSetProvider.Set;
		}

		/// <summary>
		/// Makes sure the original broker key exists so GetBrokerConfiguration can fall back to it.
		/// The added entry copies the precompiled configuration's fields but is marked IsSuspended.
		/// This needs the precompiled set to contain the original broker name, otherwise the
		/// indexer throws.
		/// </summary>
		private void AddOriginalBrokerConfigurationIfMissing(Dictionary<string, IBrokerConfiguration> set)
		{
			if (set.ContainsKey(_buildConfiguration.OriginalImmutableSimplifiedName))
				return;

			var originalBrokerConfiguration = _precompiledBrokerConfigurationSetProvider.Set[_buildConfiguration.OriginalImmutableSimplifiedName];

			set.Add(_buildConfiguration.OriginalImmutableSimplifiedName,
				new BrokerConfiguration
				{
					ImmutableSimplifiedName = _buildConfiguration.OriginalImmutableSimplifiedName,
					IsSuspended = true,

					PlantId = originalBrokerConfiguration.PlantId,
					Name = originalBrokerConfiguration.Name,
					IsSqaEnabled = originalBrokerConfiguration.IsSqaEnabled,
					ShowAutochartists = originalBrokerConfiguration.ShowAutochartists,
					IsSwapFreeEnabled = originalBrokerConfiguration.IsSwapFreeEnabled,
					IsFixApiAvailable = originalBrokerConfiguration.IsFixApiAvailable,
					IsNotEnoughBalanceRedirectEnabled = originalBrokerConfiguration.IsNotEnoughBalanceRedirectEnabled,
					IsCopyEnabled = originalBrokerConfiguration.IsCopyEnabled,
					HideCopyHelpMessageButton = originalBrokerConfiguration.HideCopyHelpMessageButton,
					IsBottomMenuEnabled = originalBrokerConfiguration.IsBottomMenuEnabled,
					ShowRefer = originalBrokerConfiguration.ShowRefer,
					ShowMarketSentiments = originalBrokerConfiguration.ShowMarketSentiments,
					ShowTradingCentral = originalBrokerConfiguration.ShowTradingCentral,
					IsDepositAppEnabled = originalBrokerConfiguration.IsDepositAppEnabled,
					IsFundsManagementEnabled = originalBrokerConfiguration.IsFundsManagementEnabled,
					IsBlotterEnabled = originalBrokerConfiguration.IsBlotterEnabled,
					CrossBrokerGroupName = originalBrokerConfiguration.CrossBrokerGroupName,
					ProxyListUrl = originalBrokerConfiguration.ProxyListUrl,
					IsExcludedFromBigCrossBroker = originalBrokerConfiguration.IsExcludedFromBigCrossBroker,
					IsAccountCreationEnabled = originalBrokerConfiguration.IsAccountCreationEnabled,
					IsFeaturedBroker = originalBrokerConfiguration.IsFeaturedBroker,
					AccountCreationUrl = originalBrokerConfiguration.AccountCreationUrl,
					SortingNumber = originalBrokerConfiguration.SortingNumber,
					WebSite = originalBrokerConfiguration.WebSite,
					IsCopyHelpButtonEnabled = originalBrokerConfiguration.IsCopyHelpButtonEnabled,
					CreateFollowerConfirmation = originalBrokerConfiguration.CreateFollowerConfirmation,
					IsSignalLinkEnabled = originalBrokerConfiguration.IsSignalLinkEnabled,
					CopyStrategyProviderLastDealHours = originalBrokerConfiguration.CopyStrategyProviderLastDealHours,
					IsInviteAppEnabled = originalBrokerConfiguration.IsInviteAppEnabled,
					IsAutomateEnabled = originalBrokerConfiguration.IsAutomateEnabled,
					CurrentReleasedVersion = originalBrokerConfiguration.CurrentReleasedVersion,
					CurrentReleasedVersionHuawei = originalBrokerConfiguration.CurrentReleasedVersionHuawei,
					CurrentReleasedVersionAmazon = originalBrokerConfiguration.CurrentReleasedVersionAmazon,
					CurrentReleasedVersionWebsite = originalBrokerConfiguration.CurrentReleasedVersionWebsite,
					NewAuthReq = originalBrokerConfiguration.NewAuthReq
				});
		}

		/// <summary>
		/// The current configuration is refreshed before the set, so
		/// CurrentBrokerConfigurationChanged is raised before SetChanged.
		/// </summary>
		private void Update()
		{
			UpdateCurrentBrokerConfiguration(forceNotify: false);
			UpdateSet(forceNotify: false);
		}

		/// <summary>
		/// Same order as Update, but both events are raised even when nothing compares different.
		/// </summary>
		private void UpdateAndForceNotify()
		{
			UpdateCurrentBrokerConfiguration(forceNotify: true);
			UpdateSet(forceNotify: true);
		}

		/// <summary>
		/// Removes every handler added in the constructor so the providers no longer call back into
		/// this instance.
		/// </summary>
		public void Dispose()
		{
			_dynamicBrokerConfigurationSetProvider.Changed -= Update;
			_tradingAccountInfoRepository.TradingAccountInfo.Updated -= Update;

			_dynamicBrokerConfigurationSetProvider.BrokerConfigurationSetReceived -= UpdateAndForceNotify;

			_cIdMainConnectionStatusProvider.LoggedIn -= UpdateOnLoggedIn;

			_cachedBrokerConfigurationSetProvider.Changed -= Update;
		}

		#endregion
	}
}
