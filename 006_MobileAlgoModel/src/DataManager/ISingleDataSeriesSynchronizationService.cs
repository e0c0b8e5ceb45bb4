using System;

namespace Mobile.AlgoModel.DataManager
{
	/// <summary>
	/// Copies the changes of one main-thread series to its UI-thread twin until disposed.
	/// </summary>
	public interface ISingleDataSeriesSynchronizationService : IDisposable
	{
	}
}
