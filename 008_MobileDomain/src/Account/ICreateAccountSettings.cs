/*
 * The settings for creating an account with one broker and plant, made by
 * ICreateAccountSettingsFactory, including the allowed types, the default leverage and the deposit
 * currencies.
 */
using System.Collections.Generic;

namespace Mobile.Domain.Account
{
    public interface ICreateAccountSettings
    {
        string BrokerName { get; }
        string PlantId { get; }
        Core.GuiSettings.Model.AccountCreation.AccountType AllowedAccountTypes { get; }
        int DefaultLeverage { get; }
        IReadOnlyList<string> DepositCurrencies { get; }
    }
}
