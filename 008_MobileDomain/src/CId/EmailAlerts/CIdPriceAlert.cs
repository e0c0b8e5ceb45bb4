/*
 * Price alert for one symbol: fires when the chosen quote side meets the condition against Price,
 * and ShowAlert decides whether it is displayed. Its NotificationType is always PriceAlert. Id,
 * and that fixed type, are the only values that never change; UpdateFrom replaces all the others
 * from an alert with the same Id.
 */
using System;
using Mobile.Domain.CId.Account;
using Mobile.Domain.CId.EmailAlerts.PriceAlerts;
using Mobile.Domain.Symbols;
using Core.Tools.Extensions;

namespace Mobile.Domain.CId.EmailAlerts
{
    public class CIdPriceAlert : CIdNotificationBase, IPriceAlert
    {
        public CIdPriceAlert(DateTime utcLastUpdateTime,
                             long id,
                             string alertMessage,
                             ConditionType conditionType,
                             string symbolName,
                             decimal price,
                             QuoteType quoteType,
                             bool showAlert)
                             : base(utcLastUpdateTime, EmailAlertType.PriceAlert)
        {
            Id = id;
            AlertMessage = alertMessage;
            ConditionType = conditionType;
            SymbolName = symbolName;
            Price = price;
            QuoteType = quoteType;
            ShowAlert = showAlert;
        }

        public long Id { get; }

        public string AlertMessage { get; private set; }

        public ConditionType ConditionType { get; private set; }

        public string SymbolName { get; private set; }

        public decimal Price { get; private set; }

        public QuoteType QuoteType { get; private set; }

        public bool ShowAlert { get; private set; }

        /// <summary>
        /// Copies every mutable field, including the time, from an alert with the same Id, then
        /// raises Updated without comparing values.
        /// </summary>
        public void UpdateFrom(IPriceAlert priceAlert)
        {
            // An alert with a different Id is ignored silently, without an exception and without
            // an event.
            if (Id != priceAlert.Id)
            {
                return;
            }

            AlertMessage = priceAlert.AlertMessage;
            ConditionType = priceAlert.ConditionType;
            Price = priceAlert.Price;
            QuoteType = priceAlert.QuoteType;
            SymbolName = priceAlert.SymbolName;
            ShowAlert = priceAlert.ShowAlert;
            UtcLastUpdateTime = priceAlert.UtcLastUpdateTime;

            RaiseUpdated();
        }
    }
}
