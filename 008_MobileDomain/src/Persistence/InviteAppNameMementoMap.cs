/*
 * Maps InviteAppNameMemento's nullable InviteAppName property to a stored field of the same name.
 */
using Core.Mapper.Configuration;

namespace Mobile.Domain.Persistence
{
    public class InviteAppNameMementoMap : ClassMap<InviteAppNameMemento>
    {
        public InviteAppNameMementoMap()
        {
            Map(
                "InviteAppName",
                m => m.InviteAppName,
                (m, value) => m.InviteAppName = value);
        }
    }
}
