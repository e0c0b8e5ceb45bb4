/*
 * A memento holds the last shown app kind, and its class map registers AppKind through MapIntEnum
 * under the property's own name.
 */
using Core.Mapper.Configuration;
using Mobile.Domain.Persistence;
using Mobile.Domain.Services.App;

namespace Mobile.ViewModels.Services.Navigation;

public class LastShownAppMemento : IRootMemento, IStorableMemento
{
    public AppKind AppKind { get; set; }
}

public class LastShownAppMementoMap : ClassMap<LastShownAppMemento>
{
    public LastShownAppMementoMap()
    {
        MapIntEnum(nameof(LastShownAppMemento.AppKind), x => x.AppKind, (t, value) => t.AppKind = value);
    }
}
