/*
 * Asynchronously converts a CID get-GUI-settings response into GUISettings for the named broker.
 */
using Core.Protobuf.CId.Messages;
using Core.GuiSettings.Model;
using System.Threading.Tasks;

namespace Mobile.Infrastructure.Server.GuiSettings;

public interface IGuiSettingsTranslator
{
    Task<GUISettings> ToDomainAsync( ProtoCIDGetGuiSettingsRes response, string brokerName );
}
