namespace Mobile.ViewModels.Services
{
	public interface IToastService
	{
		/// <summary>
		/// This method only displays the message if the "Show toasts" test-tool feature is enabled.
		/// Should be used for non-essential messages.
		/// </summary>
		void ShowSingleToastIfTestToolsEnabled(string message);

		/// <summary>
		/// Should only be used for essential messages.
		/// </summary>
		void ShowSingleToast(string message);

		/// <summary>
		/// Turns toasts off for UI test runs.
		/// </summary>
		void TurnOffForUITests();
	}
}
