using System;

namespace Mobile.Droid.ViewModels.Navigation.BackStack
{
	/// <summary>
	/// Whether fragment transactions may be committed now: only between the activity resuming its
	/// fragments and saving its state.
	/// </summary>
	public interface IFragmentTransactionAvailabilityService
	{
		bool IsEnabled { get; set; }

		/// <summary>
		/// Raised when IsEnabled turns true, so postponed transactions can be committed.
		/// </summary>
		event Action Enabled;
	}
}
