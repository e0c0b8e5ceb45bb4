/*
 * Stores mementos as DynamicVariantType values keyed by a string identity: load them directly or
 * as raw JSON through an out string, save asynchronously, and remove them.
 */
using Core.Mapper;
using System.Threading.Tasks;

namespace Mobile.Infrastructure.Persistence.PersistenceService
{
    public interface IMementoFileStorage
    {
        void Remove(string identity);
        void RemoveBinaryIfExists(string identity);
        DynamicVariantType TryLoad(string identity);
        bool TryLoadRawJson(string identity, out string rawJson);
        Task SaveAsync(string identity, DynamicVariantType storage);

    }
}
