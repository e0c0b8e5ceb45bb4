using System;

namespace Mobile.AlgoModel.DataManager
{
	/// <summary>
	/// Copies the changes of the main-thread data manager to the UI-thread one until disposed.
	/// </summary>
	public interface IMainThreadDataManagerSynchronizationService : IDisposable
	{
	}
}
