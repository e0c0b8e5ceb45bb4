/*
 * Holds the available workspaces as repository items with ready status, plus an IsOffline flag
 * whose changes raise OfflineStatusUpdated.
 */
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Repositories.Collections;

namespace Mobile.Domain.Chart.Workspaces
{
	public interface IChartsWorkspaceRepository : IReadyStatusProvider
	{
		/// <summary>
		///     Коллекция доступных клиенту рабочих областей.
		/// </summary>
		IRepositoryItems<IChartsWorkspaceModel> Workspaces { get; }

		bool IsOffline { get; }
		event Action OfflineStatusUpdated;
	}
}
