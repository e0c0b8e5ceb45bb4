/*
 * Alert kinds numbered explicitly, because the alias names below reuse these values; Unknown is
 * zero, the default.
 */
namespace Mobile.Domain.CId.Account;

public enum EmailAlertType
{
	Unknown = 0,

	LanmeTorHit = 1,

	StopLossHit = 2,

	PendingOrderFilled = 3,

	DepositWithdraw = 4,

	StopOutLevel = 5,

	PriceAlert = 6,

	DailyAccountStatus = 7,

	CustomBrokerPush = 8,

	HasNotCreatedAnAccount = 9,

	/// <summary>
	/// The three margin level thresholds take 61 to 63, apart from the one-to-nine run above.
	/// </summary>
	MarginLevelThreshold1 = 61,

	MarginLevelThreshold2 = 62,

	MarginLevelThreshold3 = 63,

	// Names the alerts settings use for the types above.
	LanmeTor = LanmeTorHit,

	StopLoss = StopLossHit,

	DepositsAndWithdrawals = DepositWithdraw,

	StopOut = StopOutLevel,

	PriceAlerts = PriceAlert,

	BrokerNotifications = CustomBrokerPush
}
