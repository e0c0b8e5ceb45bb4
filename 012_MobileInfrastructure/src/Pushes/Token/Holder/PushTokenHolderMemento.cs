/*
 * Persisted form of the push token: a memento with a single Token property, and a ClassMap that
 * registers its getter and setter for mapping.
 */
using Core.Mapper.Configuration;
using Mobile.Domain.Persistence;

namespace Mobile.Infrastructure.Pushes.Token.Holder
{
    public class PushTokenHolderMemento : IRootMemento, IStorableMemento
    {
        public PushTokenHolderMemento()
        {
        }

        public string Token { get; set; }
    }

    public class PushTokenHolderMementoMap : ClassMap<PushTokenHolderMemento>
    {
        public PushTokenHolderMementoMap()
        {
            Map(t => t.Token, (t, value) => t.Token = value);
        }
    }
}
