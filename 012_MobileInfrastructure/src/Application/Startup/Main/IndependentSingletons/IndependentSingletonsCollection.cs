/*
 * Groups three services, a GUI settings storage, a map container and a proto message serializer,
 * into one object that exposes each as a read-only property.
 */
using Core.Mapper.Configuration;
using Mobile.Connection.Serialization;
using Mobile.Domain.GuiSettings;

namespace Mobile.Infrastructure.Application.Startup.Main.IndependentSingletons
{
    public class IndependentSingletonsCollection
    {
        /// <summary>
        /// Arguments are stored exactly as given, with no null checks.
        /// </summary>
        public IndependentSingletonsCollection(ILocalCrossBrokerGuiSettingsStorage localGuiSettingsStorage, IMapContainer mapContainer, IProtoMessageSerializer protoMessageSerializer)
        {
            LocalCrossBrokerGuiSettingsStorage = localGuiSettingsStorage;
            MapContainer = mapContainer;
            ProtoMessageSerializer = protoMessageSerializer;
        }

        public ILocalCrossBrokerGuiSettingsStorage LocalCrossBrokerGuiSettingsStorage { get; }

        public IMapContainer MapContainer { get; }

        public IProtoMessageSerializer ProtoMessageSerializer { get; }
    }
}
