/*
 * Holds the parameters for creating one account: broker, plant, allowed account types, default
 * leverage and deposit currencies. All values are fixed at construction.
 */
using System.Collections.Generic;
using Core.GuiSettings.Model.AccountCreation;

namespace Mobile.Domain.Account
{
    public class CreateAccountSettings : ICreateAccountSettings
    {
        public CreateAccountSettings(string brokerName, string plantId, Core.GuiSettings.Model.AccountCreation.AccountType allowedAccountTypes, int defaultLeverage, IReadOnlyList<string> depositCurrencies)
        {
            BrokerName = brokerName;
            PlantId = plantId;
            AllowedAccountTypes = allowedAccountTypes;
            DefaultLeverage = defaultLeverage;
            // The list reference is stored as given, so the caller's list is shared rather than
            // copied.
            DepositCurrencies = depositCurrencies;
        }

        public string BrokerName { get; }
        public string PlantId { get; }
        public Core.GuiSettings.Model.AccountCreation.AccountType AllowedAccountTypes { get; }
        public int DefaultLeverage { get; }
        public IReadOnlyList<string> DepositCurrencies { get; }
    }
}
