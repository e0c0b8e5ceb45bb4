/*
 * Hands out one local GUI settings provider per broker name, compared with case sensitivity, and
 * keeps it for later calls.
 */
using System.Collections.Concurrent;
using Core.Container;
using Mobile.Domain.GuiSettings;

namespace Mobile.Infrastructure.Server.GuiSettings.LocalStorage;

/// <summary>
/// One local settings provider per broker, made on first request and kept; its stored settings
/// start loading at once.
/// </summary>
[Export(InstanceKind.Singleton, typeof(ILocalCrossBrokerGuiSettingsStorage))]
public sealed class LocalCrossBrokerGuiSettingsStorage : ILocalCrossBrokerGuiSettingsStorage
{
    private readonly ConcurrentDictionary<string, Lazy<ILocalGuiSettingsSectionsProvider>> _providers = new();
    private readonly ILocalGuiSettingsSectionsProviderFactory _providerFactory;

    public LocalCrossBrokerGuiSettingsStorage( ILocalGuiSettingsSectionsProviderFactory providerFactory )
    {
        _providerFactory = providerFactory;
    }

    public ILocalGuiSettingsSectionsProvider GetSettingsSectionsProviderForBroker( string simplifiedBrokerName )
    {
        // GetOrAdd may build two Lazy wrappers in a race but stores and returns only one, and
        // Lazy's default thread-safe mode runs CreateProvider once, so a broker never gets two
        // providers.
        return _providers.GetOrAdd( simplifiedBrokerName, name => new Lazy<ILocalGuiSettingsSectionsProvider>( () => CreateProvider( name ) ) ).Value;
    }

    private ILocalGuiSettingsSectionsProvider CreateProvider( string simplifiedBrokerName )
    {
        var provider = _providerFactory.Create( simplifiedBrokerName );
        // This only starts the load; the provider is returned before loading finishes.
        provider.LoadIfRequired();
        return provider;
    }
}
