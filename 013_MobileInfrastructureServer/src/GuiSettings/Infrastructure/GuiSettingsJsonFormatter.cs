/*
 * Converts GUISettings to and from JSON. Serialize writes each section's public properties under
 * the full name of its type. Deserialize looks each name up as a type and rebuilds every section
 * it finds onto fresh settings.
 */
using System.Text.Json;
using System.Text.Json.Nodes;
using Core.Container;
using Core.GuiSettings.Model;

namespace Mobile.Infrastructure.Server.GuiSettings.Infrastructure;

/// <summary>
/// Writes GUI settings as one JSON object: each section under the full name of its type.
/// Reading skips a name that is not a section type of this build.
/// </summary>
[Export(InstanceKind.Singleton, typeof(IGuiSettingsFormatter<GUISettings>))]
public sealed class GuiSettingsJsonFormatter : IGuiSettingsFormatter<GUISettings>
{
    private static readonly JsonSerializerOptions _options = new() { IncludeFields = false };

    public byte[] Serialize( GUISettings guiSettings )
    {
        var root = new JsonObject();

        foreach( var section in guiSettings.Sections )
        {
            // Two sections of the same type would share a key, and the later one overwrites the
            // earlier.
            root[section.GetType().FullName!] = JsonSerializer.SerializeToNode( section, section.GetType(), _options );
        }

        return JsonSerializer.SerializeToUtf8Bytes( root, _options );
    }

    public GUISettings Deserialize( byte[] bytes )
    {
        var settings = new GUISettings();

        // JSON whose root is not an object, such as an array or a null literal, gives empty
        // settings; malformed JSON makes Parse throw.
        if( JsonNode.Parse( bytes ) is not JsonObject root )
        {
            return settings;
        }

        var sectionsAssembly = typeof(ISettingsSection).Assembly;

        foreach( var (typeName, node) in root )
        {
            // Only the assembly that declares ISettingsSection is searched, so a section type from
            // another assembly is skipped here.
            var sectionType = sectionsAssembly.GetType( typeName );

            if( sectionType == null || !typeof(ISettingsSection).IsAssignableFrom( sectionType ) || node == null )
            {
                continue;
            }

            if( node.Deserialize( sectionType, _options ) is ISettingsSection section )
            {
                settings.SetSection( section );
            }
        }

        return settings;
    }
}
