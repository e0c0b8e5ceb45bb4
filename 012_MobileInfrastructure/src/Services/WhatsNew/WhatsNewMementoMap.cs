/*
 * Maps the single IsShownForVersion property by name, with a getter and a setter, for storing
 * WhatsNewMemento.
 */
using Core.Mapper.Configuration;

namespace Mobile.Infrastructure.Services.WhatsNew
{
    public class WhatsNewMementoMap : ClassMap<WhatsNewMemento>
    {
        public WhatsNewMementoMap()
        {
            Map(nameof(WhatsNewMemento.IsShownForVersion), memento => memento.IsShownForVersion, (memento, value) => memento.IsShownForVersion = value);
        }
    }
}
