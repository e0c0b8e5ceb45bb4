using Core.Container;
using Core.GuiSettings.Model;
using Core.Protobuf.CId.Messages;
using Mobile.Infrastructure.Server.GuiSettings.Infrastructure;

namespace Mobile.Infrastructure.Server.GuiSettings;

/// <summary>
/// Reads the settings that the account server sends in the stored form of the GUI settings formatter; the
/// reading runs on a pool thread.
/// </summary>
[Export(InstanceKind.Singleton, typeof(IGuiSettingsTranslator))]
public sealed class GuiSettingsTranslator : IGuiSettingsTranslator
{
    private readonly IGuiSettingsFormatter<GUISettings> _formatter;

    public GuiSettingsTranslator( IGuiSettingsFormatter<GUISettings> formatter )
    {
        _formatter = formatter;
    }

    public Task<GUISettings> ToDomainAsync( ProtoCIDGetGuiSettingsRes response, string brokerName )
    {
        return Task.Run( () => response.Settings is { Length: > 0 } bytes ? _formatter.Deserialize( bytes ) : new GUISettings() );
    }
}
