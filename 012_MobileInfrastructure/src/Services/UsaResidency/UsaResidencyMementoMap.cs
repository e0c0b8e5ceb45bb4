/*
 * Maps IsUserFromUsa by name, with a getter and a setter, so the mapper can store
 * UsaResidencyMemento.
 */
using Core.Mapper.Configuration;

namespace Mobile.Infrastructure.Services.UsaResidency
{
    public class UsaResidencyMementoMap : ClassMap<UsaResidencyMemento>
    {
        public UsaResidencyMementoMap()
        {
            Map(nameof(UsaResidencyMemento.IsUserFromUsa), m => m.IsUserFromUsa, (m, value) => m.IsUserFromUsa = value);
        }
    }
}
