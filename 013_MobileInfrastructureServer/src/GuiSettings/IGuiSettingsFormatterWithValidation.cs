/*
 * Deserializes GUI settings bytes for a broker, with validation.
 */
using Core.GuiSettings.Model;

namespace Mobile.Infrastructure.Server.GuiSettings;

public interface IGuiSettingsFormatterWithValidation
{
    GUISettings Deserialize( byte[] bytes, string brokerName );
}
