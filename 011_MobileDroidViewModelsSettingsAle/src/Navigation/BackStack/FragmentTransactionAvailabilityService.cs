using System;

namespace Mobile.Droid.ViewModels.Navigation.BackStack
{
	/// <summary>
	/// Starts disabled; the activity enables it in OnResumeFragments and disables it before its
	/// state is saved and when it stops.
	/// </summary>
	public class FragmentTransactionAvailabilityService : IFragmentTransactionAvailabilityService
	{
		private bool _isEnabled;

		public bool IsEnabled
		{
			get => _isEnabled;
			set
			{
				if (_isEnabled == value)
					return;

				_isEnabled = value;

				if (value)
					Enabled?.Invoke();
			}
		}

		public event Action Enabled;
	}
}
