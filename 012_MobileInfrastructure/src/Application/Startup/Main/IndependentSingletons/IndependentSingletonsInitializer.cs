using Core.Container;
using Mobile.Domain.Application.Configuration;

namespace Mobile.Infrastructure.Application.Startup.Main.IndependentSingletons
{
    /// <summary>
    /// Warms up, each on a pool thread, the singletons that need nothing from each other: the message
    /// serializer's type mappings, the memento maps and the stored gui settings of this build's broker.
    /// </summary>
    [Export(InstanceKind.Singleton, typeof(IIndependentSingletonsInitializer))]
    public sealed class IndependentSingletonsInitializer : IIndependentSingletonsInitializer
    {
        private readonly IBuildConfiguration _buildConfiguration;

        public IndependentSingletonsInitializer(IBuildConfiguration buildConfiguration)
        {
            _buildConfiguration = buildConfiguration;
        }

        public Task[] BeginInitializationAsync(IndependentSingletonsCollection singletonsCollection)
        {
            return
            [
                Task.Run(singletonsCollection.ProtoMessageSerializer.InitializeMappings),
                Task.Run(() => singletonsCollection.MapContainer.TryGetMap(typeof(object), out _)),
                Task.Run(() => singletonsCollection.LocalCrossBrokerGuiSettingsStorage.GetSettingsSectionsProviderForBroker(_buildConfiguration.OriginalImmutableSimplifiedName))
            ];
        }
    }
}
