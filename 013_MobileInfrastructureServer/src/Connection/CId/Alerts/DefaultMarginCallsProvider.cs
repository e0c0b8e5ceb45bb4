/*
 * Supplies default margin-call alerts for whichever of the three margin level thresholds a
 * caller's list lacks. Each default takes the persisted level for its alert type when the
 * persistence service has one. Otherwise it takes a level from the default margin levels provider
 * or the account's stop-out level.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Container;
using Mobile.Domain.Account;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.CId.Account;
using Mobile.Domain.CId.EmailAlerts;
using Mobile.Domain.Trade;
using Mobile.Infrastructure.Server.Services;

namespace Mobile.Infrastructure.Server.Connection.CId.Alerts
{
	[Export(InstanceKind.SingleInstancePerRegistering, typeof(IDefaultMarginCallsProvider))]
	public class DefaultMarginCallsProvider: ReadyStatusWrapper, IDefaultMarginCallsProvider
	{
		/// <summary>
		/// Sets which types count as required and the order in which missing defaults are yielded.
		/// </summary>
		private readonly EmailAlertType[] _marginLevelThresholds = {EmailAlertType.MarginLevelThreshold1, EmailAlertType.MarginLevelThreshold2, EmailAlertType.MarginLevelThreshold3};
		private readonly ICIdMarginCallPersistenceService _cIdMarginCallPersistenceService;
		private readonly IDefaultMarginLevelsProvider _defaultMarginLevelsProvider;
		private readonly ITradingAccountInfo _tradingAccountInfo;

		public DefaultMarginCallsProvider(IDefaultMarginLevelsProvider defaultMarginLevelsProvider, ITradingAccountInfoRepository tradingAccountInfoRepository, ICIdMarginCallPersistenceService cIdMarginCallPersistenceService)
			: base(tradingAccountInfoRepository)
		{
			_defaultMarginLevelsProvider = defaultMarginLevelsProvider;
			_cIdMarginCallPersistenceService = cIdMarginCallPersistenceService;

			_tradingAccountInfo = tradingAccountInfoRepository.TradingAccountInfo;
		}

		/// <summary>
		/// Runs lazily as an iterator, so marginCalls is read only when the result is enumerated,
		/// and types outside the three thresholds are ignored. Example: a list holding only
		/// MarginLevelThreshold2 yields defaults for Threshold1 then Threshold3, and a list holding
		/// all three yields nothing.
		/// </summary>
		public IEnumerable<CIdMarginCall> GetMissingMarginCalls(IEnumerable<CIdMarginCall> marginCalls)
		{
			var emailAlertTypes = marginCalls.Select(call => call.NotificationType).ToArray();
			
			foreach (var emailAlertType in _marginLevelThresholds)
			{
				if (!emailAlertTypes.Contains(emailAlertType))
				{
					yield return CreateDefaultMarginCall(emailAlertType);
				}
			}
		}

		private CIdMarginCall CreateDefaultMarginCall(EmailAlertType emailAlertType)
		{
			// Threshold1 uses the highest default level, Threshold2 the restricted level, and
			// Threshold3 the stop-out level, or 0 when that is null. An unknown type falls back to
			// the Threshold1 value.
			return emailAlertType switch
			{
				EmailAlertType.MarginLevelThreshold1 => CreateDefaultMarginCall(emailAlertType, _defaultMarginLevelsProvider.DefaultMarginLevels.Max()),
				EmailAlertType.MarginLevelThreshold2 => CreateDefaultMarginCall(emailAlertType, _defaultMarginLevelsProvider.RestrictedMarginLevel),
				EmailAlertType.MarginLevelThreshold3 => CreateDefaultMarginCall(emailAlertType, _tradingAccountInfo.MarginStopoutLevel.GetValueOrDefault()),
				_ => emailAlertType.HandleUnknownEnumValue(CreateDefaultMarginCall(emailAlertType, _defaultMarginLevelsProvider.DefaultMarginLevels.Max()), nameof(DefaultMarginCallsProvider))
			};
		}

		private CIdMarginCall CreateDefaultMarginCall(EmailAlertType emailAlertType, decimal defaultMarginLevelThreshold)
		{
			// DateTime.MinValue is the timestamp given to every default call.
			return new CIdMarginCall(_cIdMarginCallPersistenceService.TryGetValueByMarginCallType(emailAlertType) ?? defaultMarginLevelThreshold, DateTime.MinValue, emailAlertType);
		}
	}
}
