/*
 * Loads and saves root mementoes, found either by type or by generic parameter. EnableSave is a
 * separate call.
 */
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace Mobile.Domain.Persistence
{
    public interface IPersistenceService
    {
        IRootMemento GetMementoByType(System.Type type);

        void LoadAsync();

        /// <summary>
        /// When the argument is omitted, the compiler passes the calling member's name.
        /// </summary>
        Task SaveAsync([CallerMemberName] string? initiatorName = null);

        Task SaveMementoByTypeAsync(System.Type type);

        Task SaveMementoAsync<TMemento>();

        TMemento GetMementoBy<TMemento>() where TMemento : IRootMemento, new();

        void EnableSave();
    }
}
