// Stand-in for the GUI settings the account server gives for the stand-ins' broker: the sections as JSON under their
// type names (as the app's GuiSettingsJsonFormatter reads them). The broker offers new demo and live accounts in the
// app (hedging, 1:1 to 1:500) in the currencies the market has; a sign-up gets a demo account of 10,000 USD. Deposits and
// withdrawals open the stand-in's web pages (WebPages), for demo accounts too.
namespace Servers;

public static class BrokerGuiSettings
{
	public static byte[] Json => System.Text.Encoding.UTF8.GetBytes($$"""
		{
		  "Core.GuiSettings.Model.DemoDepositCurrenciesSettingsSection": { "AllowedDepositCurrencies": ["USD", "EUR", "GBP", "JPY"], "DefaultDepositCurrency": "USD" },
		  "Core.GuiSettings.Model.LiveDepositCurrenciesSettingsSection": { "AllowedDepositCurrencies": ["USD", "EUR", "GBP"], "DefaultDepositCurrency": "USD" },
		  "Core.GuiSettings.Model.LeveragesSettingsSection": { "AllowedLeverages": [1, 10, 30, 50, 100, 200, 500] },
		  "Core.GuiSettings.Model.AccountCreation.CreateDemoAccountSettingsSection":
		    { "AllowCreationOfAdditionalDemoAccounts": true, "DemoAccountCreationMethod": 0, "DefaultDeposit": 10000, "DefaultLeverage": 100, "AllowedAccountTypes": 0 },
		  "Core.GuiSettings.Model.AccountCreation.CreateLiveAccountSettingsSection":
		    { "AllowCreationOfAdditionalLiveAccounts": true, "LiveAccountCreationMethod": 0, "DefaultLeverage": 30, "AllowedAccountTypes": 0 },
		  "Core.GuiSettings.Model.FundsManagement.FundsManagementSettingsSection": {
		    "DemoDepositWithdrawal": { "OpenWebPage": true, "DepositUrl": "{{WebPages.Base}}/demo-deposit", "WithdrawalUrl": "{{WebPages.Base}}/demo-withdrawal" },
		    "DepositWireTransfer": { "OpenWebPageUrl": "{{WebPages.Base}}/deposit" }, "RequestWithdrawal": { "Url": "{{WebPages.Base}}/withdrawal" } }
		}
		""");
}
