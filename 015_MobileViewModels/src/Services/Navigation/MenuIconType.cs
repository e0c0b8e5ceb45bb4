namespace Mobile.ViewModels.Services.Navigation;

/// <summary>
/// The icon shown before a menu entry's title.
/// </summary>
public enum MenuIconType
{
	ChangeLeverage,
	Chat,
	CreatePriceAlert,
	Danger,
	Download,
	Edit,
	EnableMemoryMeasurement,
	FollowUs,
	GC,
	List,
	ManagePlugins,
	MemoryMonitor,
	MyElronex,
	NewDemoAccount,
	NewLiveAccount,
	NewTradingAccount,
	Report,
	Search,
	Settings,
	Share,
	SignOut
}
