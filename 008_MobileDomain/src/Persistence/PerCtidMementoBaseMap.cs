/*
 * Base class map for any PerCtidMementoBase subclass, storing DefaultItem as a nullable field and
 * Items as a dictionary. The constructor is protected, so each concrete per-key memento needs its
 * own derived map class that inherits these two mappings.
 */
using Core.Mapper.Configuration;

namespace Mobile.Domain.Persistence
{
    public class PerCtidMementoBaseMap<TPerCtidMemento, TMemento> : ClassMap<TPerCtidMemento>
        where TPerCtidMemento : PerCtidMementoBase<TMemento>, new()
        where TMemento : class
    {
        protected PerCtidMementoBaseMap()
        {
            MapAsNullable(
               "DefaultItem",
               m => m.DefaultItem,
               (t, value) => t.DefaultItem = value);

            MapAsDictionary(
               "Items",
               m => m.Items,
               (t, value) => t.Items = value);
        }
    }
}
