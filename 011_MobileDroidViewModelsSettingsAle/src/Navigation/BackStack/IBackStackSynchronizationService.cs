using System;

namespace Mobile.Droid.ViewModels.Navigation.BackStack
{
	/// <summary>
	/// Keeps the activity's fragments in step with the navigation back stack until disposed.
	/// </summary>
	public interface IBackStackSynchronizationService : IDisposable
	{
	}
}
