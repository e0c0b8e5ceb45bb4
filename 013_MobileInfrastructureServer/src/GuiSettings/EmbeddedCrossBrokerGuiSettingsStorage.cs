/*
 * Serves the GUI settings of a broker from resources embedded in this assembly, cached under the
 * broker name without regard to case. TryGetGuiSectionsProvider loads through Load on the first
 * request for a name and caches the result, including a null when no resource exists, so later
 * misses do no search. GetOriginalBrokerGuiSectionsProvider runs the same lookup for the build's
 * own broker and falls back to empty settings.
 */
using System.Collections.Concurrent;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using Core.Container;
using Core.GuiSettings.Model;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.GuiSettings;
using Mobile.Infrastructure.Server.GuiSettings.Infrastructure;

namespace Mobile.Infrastructure.Server.GuiSettings;

/// <summary>
/// The GUI settings that ship inside the app, one resource per broker named
/// <c>…GuiSettings.&lt;immutable simplified broker name&gt;.json</c> in this assembly. Read once per broker.
/// </summary>
[Export(InstanceKind.Singleton, typeof(IEmbeddedCrossBrokerGuiSettingsStorage))]
public sealed class EmbeddedCrossBrokerGuiSettingsStorage : IEmbeddedCrossBrokerGuiSettingsStorage
{
    /// <summary>
    /// A null value marks a broker with no embedded resource.
    /// </summary>
    private readonly ConcurrentDictionary<string, GUISettings?> _settings = new( StringComparer.OrdinalIgnoreCase );
    private readonly IGuiSettingsFormatter<GUISettings> _formatter;
    private readonly IBuildConfiguration _buildConfiguration;

    public EmbeddedCrossBrokerGuiSettingsStorage( IGuiSettingsFormatter<GUISettings> formatter, IBuildConfiguration buildConfiguration )
    {
        _formatter = formatter;
        _buildConfiguration = buildConfiguration;
    }

    public bool TryGetGuiSectionsProvider( string immutableSimplifiedBrokerName, [NotNullWhen( true )] out IGuiSettingsSectionsProvider sectionsProvider )
    {
        // The null-forgiving operator only quiets the compiler; a cached null still comes back
        // here and the method returns false.
        sectionsProvider = _settings.GetOrAdd( immutableSimplifiedBrokerName, Load )!;
        return sectionsProvider != null;
    }

    /// <summary>
    /// The settings of the broker this app was built for; empty when none ship with it.
    /// </summary>
    public IGuiSettingsSectionsProvider GetOriginalBrokerGuiSectionsProvider()
    {
        return TryGetGuiSectionsProvider( _buildConfiguration.OriginalImmutableSimplifiedName, out var provider )
            ? provider
            : new GUISettings();
    }

    private GUISettings? Load( string immutableSimplifiedBrokerName )
    {
        var assembly = typeof(EmbeddedCrossBrokerGuiSettingsStorage).Assembly;
        var suffix = $"GuiSettings.{immutableSimplifiedBrokerName}.json";
        // Matched by suffix and ignoring case, so the resource's namespace prefix does not matter;
        // e.g. name "Demo" matches a resource ending in GuiSettings.demo.json, and the first match
        // wins.
        var name = assembly.GetManifestResourceNames().FirstOrDefault( n => n.EndsWith( suffix, StringComparison.OrdinalIgnoreCase ) );
        if( name == null )
        {
            return null;
        }

        // The stream is copied into memory because the formatter takes a byte array.
        using var stream = assembly.GetManifestResourceStream( name )!;
        using var memory = new MemoryStream();
        stream.CopyTo( memory );
        return _formatter.Deserialize( memory.ToArray() );
    }
}
