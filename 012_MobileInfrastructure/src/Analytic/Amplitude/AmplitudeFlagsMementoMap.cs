/*
 * Registers the memento's Flags property with the mapper through a getter and a setter so the
 * whole dictionary can be read and replaced.
 */
using Core.Mapper.Configuration;

namespace Mobile.Infrastructure.Analytic.Amplitude
{
    public class AmplitudeFlagsMementoMap : ClassMap<AmplitudeFlagsMemento>
    {
        public AmplitudeFlagsMementoMap()
        {
            Map(nameof(AmplitudeFlagsMemento.Flags), m => m.Flags, (m, value) => m.Flags = value);
        }
    }
}
