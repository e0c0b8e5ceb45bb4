/*
 * Sends create, update and remove requests for price alerts to the CId server for the current
 * trader account and turns the replies back into domain alerts. All three public methods build a
 * ProtoCHPriceAlert and share one request path. That path sends nothing when there is no current
 * account or the communicator is not ready. This class changes no local alert collection.
 */
using System;
using System.Threading.Tasks;
using Core.Container;
using Core.Protobuf.CId.Messages;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.CId.Authentication;
using Mobile.Domain.CId.EmailAlerts;
using Mobile.Domain.Connection;
using Mobile.Domain.Connection.Tasks;
using Mobile.Domain.CId.EmailAlerts.PriceAlerts;
using Mobile.Domain.Symbols;
using Mobile.Infrastructure.Server.Connection.CId.Factories;
using Mobile.Infrastructure.Server.Connection.CId.Translators;
using Mobile.Domain.User;

namespace Mobile.Infrastructure.Server.Connection.CId.Alerts
{
	[Export(InstanceKind.SingleInstancePerRegistering, typeof(IPriceAlertService))]
	public class PriceAlertService : IPriceAlertService
	{
		private readonly ICIdCommunicator _cIdCommunicator;
		private readonly Lazy<ICurrentTraderAccountProvider> _currentTraderAccountProvider;
		private readonly ICIdPriceAlertTranslator _priceAlertTranslator;
		private readonly IProtoCHPriceAlertFactory _protoCHPriceAlertFactory;

		public PriceAlertService(ICIdCommunicator cIdCommunicator, ICIdPriceAlertTranslator priceAlertTranslator, IProtoCHPriceAlertFactory protoCHPriceAlertFactory, Lazy<ICurrentTraderAccountProvider> currentTraderAccountProvider)
		{
			_cIdCommunicator = cIdCommunicator;
			_priceAlertTranslator = priceAlertTranslator;
			_protoCHPriceAlertFactory = protoCHPriceAlertFactory;
			_currentTraderAccountProvider = currentTraderAccountProvider;
		}

		/// <summary>
		/// Returns the id taken from the alert in the server's reply, or null when nothing was sent
		/// or the request did not succeed.
		/// </summary>
		public async Task<long?> AddPriceAlertAsync(string symbolName, QuoteType quoteType, ConditionType conditionType, decimal price, string alertMessage, bool showAlert, IPublicCancellationToken cancellationToken)
		{
			var proto = _protoCHPriceAlertFactory.Create(symbolName, quoteType, conditionType, price, alertMessage, showAlert);

			return (await SendCrudRequest(proto, ProtoCHNotificationSubscriptionUpdateAction.ProtoCHngasuaCreate, cancellationToken))?.Id;
		}

		public async Task<bool> UpdatePriceAlertAsync(IPriceAlert domainObject, decimal price, ConditionType conditionType, IPublicCancellationToken cancellationToken)
		{			
  			// Only price and condition come from the caller; id, symbol, quote type, message and
  			// the show flag are copied from the existing alert.
  			var proto = _protoCHPriceAlertFactory.Create(domainObject.Id, domainObject.SymbolName, domainObject.QuoteType, conditionType, price, domainObject.AlertMessage, domainObject.ShowAlert);

			// True only when a request was sent and the reply succeeded.
			return await SendCrudRequest(proto, ProtoCHNotificationSubscriptionUpdateAction.ProtoCHngasuaUpdate, cancellationToken) != null;
		}

		/// <summary>
		/// Not async: returns the shared request task directly, so the caller learns nothing about
		/// success.
		/// </summary>
		public Task RemovePriceAlertAsync(IPriceAlert domainObject, IPublicCancellationToken cancellationToken)
		{
			var proto = _priceAlertTranslator.ToProto(domainObject);

			return SendCrudRequest(proto, ProtoCHNotificationSubscriptionUpdateAction.ProtoCHngasuaRemove, cancellationToken);
		}

		private async Task<IPriceAlert> SendCrudRequest(ProtoCHPriceAlert proto, ProtoCHNotificationSubscriptionUpdateAction action, IPublicCancellationToken cancellationToken)
		{
			var ctidTraderAccountId = GetCurrentCtidTraderAccountId();

			// Returning null for both cases lets callers treat a skipped request like a failed
			// one.
			if ((ctidTraderAccountId == null) || !_cIdCommunicator.IsReady)
			{
				return null;
			}

			var request = new ProtoCHCrudPriceAlertReq
			{
				Action = action,
				PriceAlert = proto,
				CtidTraderAccountId = ctidTraderAccountId.Value
			};

			var response = await _cIdCommunicator.SendRequestAsTask<ProtoCHCrudPriceAlertRes>(request, cancellationToken).HandleCancellation();

			// response?.Succeed is true covers a null response as well as a failed one, and both
			// give null.
			return response?.Succeed is true ? _priceAlertTranslator.ToDomain(response.Response.PriceAlert) : null;
		}

		private long? GetCurrentCtidTraderAccountId()
		{
			return _currentTraderAccountProvider.Value.CurrentTraderAccount?.CtidTraderAccountId;
		}
	}
}
