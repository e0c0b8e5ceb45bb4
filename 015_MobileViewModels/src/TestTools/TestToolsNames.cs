/*
 * Holds the readable texts for test-tools entries as public string constants, one per entry, with
 * no two values alike; being constants, they are copied into each calling assembly when it builds,
 * so a changed text needs those callers rebuilt.
 */
namespace Mobile.ViewModels.TestTools;

public class TestToolsNames
{
	public const string StartupReport = "Startup Report";

	public const string CrashTest = "Crash Test";

	public const string DispatchCrashTestInMainThread = "Dispatch Crash Test to Main Thread";

	public const string ThrowUnobservedTaskExceptionAndHandleIt = "Throw unobserved task exception and handle it";

	public const string RaiseEventWithoutSubscription = "Raise event without subscription";

	public const string ToggleUIThreadPolicy = "Toggle UI Thread Violation";

	public const string InvalidateAuthToken = "Invalidate AuthToken";

	/// <summary>
	/// The text repeats the .NET method name GC.Collect, but it is only a string here; nothing in
	/// this class calls that method.
	/// </summary>
	public const string GcCollect = "GC.Collect";

	/// <summary>
	/// Differs from CurrentBrokerConfiguration below only by its leading word, so the two values
	/// compare unequal.
	/// </summary>
	public const string ShowCurrentBrokerConfiguration = "Show current broker configuration";

	public const string ShowTestingView = "Show testing view (all flags, input controls)";

	public const string ToggleChartTestTools = "Toggle Chart Test Tools";

	public const string UnloadChartsSourcesImmediately = "Unload Charts Sources Immediately";

	public const string ShowSomethingWentWrongDialog = "Show something went wrong dialog from Login Screen";

	public const string PerformanceMonitor = "Performance Monitor";

	/// <summary>
	/// The single quotes are part of the value and need no escaping in a regular C# string.
	/// </summary>
	public const string ExitApp = "Test 'Exit App' on US Residency";

	/// <summary>
	/// The uppercase word is part of the value itself.
	/// </summary>
	public const string MarkMeAsUsaResident = "Mark me as US Resident FOREVER";

	public const string FeatureMonitor = "Feature Monitor";

	public const string MemoryProfileEnable = "Enable Memory Measurement";

	public const string MemoryMonitor = "Memory Monitor";

	public const string MarkMemory = "Mark Memory";

	public const string MemoryReport = "Memory Report";

	public const string ShareBugTemplate = "Share Bug Template";

	public const string ShowPromptReviewDialog = "Show Prompt Review Dialog";

	public const string ShowVersionMismatchDialog = "Show Version Mismatch Dialog";

	public const string DownloadProxyList = "Download Proxy List";

	public const string DownloadChartJson = "Download ChartJson";

	public const string ShowUITweakTool = "Show UI Tweak Tool";

	public const string CurrentBrokerConfiguration = "Current broker configuration";

	public const string ShowHapticPatternTest = "Haptic Patterns Test";

	public const string OpenBrokerSelectionPage = "Open Broker Selection Page";

	public const string OpenOnboardingPage = "Open Onboarding Page";
}
